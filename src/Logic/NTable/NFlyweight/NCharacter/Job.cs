/*
 * Defines the Job table. Each row names its class, race and actor, along with starting stats,
 * skill lists, a starting item suit, currency and a combo. Code references resolve lazily into
 * other tables' binary records and are cached. After linking, OnBinaryAfterLink walks every job's
 * LevelTree and writes running skill-point totals into each level. During validation, Extend
 * checks that each job's CombatAttack text is a defined EInteger name. Static is the singleton
 * facade whose Container both passes iterate.
 */
namespace Logic.NTable.NFlyweight.NCharacter
{
	public class Job
	{
		//<NCustomBegin>================
		//<NCustomEnd>==================

      [Swift.Infra.NFlyweight.Flyweight("Job")]
      public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
      {
      /*`<NSkillBase>`*/
      /*`<NSkillDeck>`*/
      public class SkillElement : Swift.Infra.NFlyweight.AElement
      {
         /// <summary>
         /// Private, so the code is reached only through the resolving Flyweight property.
         /// </summary>
         private Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Flyweight> FlyweightCode;
         private Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight;

         public SkillElement()
         {
            this.FlyweightCode = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Flyweight>("Flyweight", this);
         }

         public Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight Flyweight
         {
            get
            {
			    // The lookup repeats while the result is null; a skill that is found is cached.
			    if (this.flyweight == null)
			    {
				    this.flyweight = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer.SearchCode(this.FlyweightCode.Value);
			    }

               return this.flyweight;
            }
         }
      }

      /*`<NSuit>`*/
      public class ItemElement : Swift.Infra.NFlyweight.AElement
      {
         /// <summary>
         /// The sheet column is "Item"; the Item property resolves it and caches the result.
         /// </summary>
         public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight> ItemCode;
         private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item;

         public Swift.Infra.NFlyweight.Integer Count;
         
         public Swift.Infra.NFlyweight.Integer Slot;

         public ItemElement()
         {
            this.ItemCode = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>("Item", this);

            this.Count = new Swift.Infra.NFlyweight.Integer("Count", this);
            this.Slot = new Swift.Infra.NFlyweight.Integer("Slot", this);

            // A suit entry with no Count gives one item; Slot defaults to 0.
            this.Count.SetDefault(1);
            this.Slot.SetDefault(0);
         }

         public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Item
         {
            get
            {
				if (this.item == null)
				{
					this.item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(this.ItemCode.Value);
				}

               return this.item;
            }
         }
      }

			public Swift.Infra.NFlyweight.Code Code;
			public Swift.Infra.NFlyweight.Index Index;
			public Swift.Infra.NFlyweight.Text WeaponType;

			/// <summary>
			/// Column "Class"; read through the Class property, which resolves and caches it.
			/// </summary>
			public Swift.Infra.NFlyweight.CodeRef<Class.Flyweight> SheetClass;
			private Class.BinaryFlyweight _class;
			public Class.BinaryFlyweight Class
			{
				get
				{
					if (this._class == null)
					{
						// Inside this class the bare name Class binds to the property, so the full
						// namespace path is needed to reach the Class table's facade.
						this._class = Logic.NTable.NFlyweight.NCharacter.Class.Static.Instance.BinaryContainer.SearchCode(this.SheetClass.Value);
					}
					
					return this._class;
				}
			}
			/// <summary>
			/// Unlike Class, Race is exposed only as the raw reference, with no resolved form.
			/// </summary>
			public Swift.Infra.NFlyweight.CodeRef<Race.Flyweight> Race;
			public Logic.NTable.NSubFlyweight.Actor.Flyweight Actor;
			
			public Swift.Infra.NFlyweight.Integer StartLevel;
			
			/// <summary>
			/// Each of the five stat rates defaults to 1 in the constructor.
			/// </summary>
			public Swift.Infra.NFlyweight.Integer StatAttackRate;
			public Swift.Infra.NFlyweight.Integer StatDefenseRate;
			public Swift.Infra.NFlyweight.Integer StatHealthRate;
			public Swift.Infra.NFlyweight.Integer StatManaRate;
			public Swift.Infra.NFlyweight.Integer StatCriticalRate;
			
			public Swift.Infra.NFlyweight.Text WeaponMainOption;
			
			/// <summary>
			/// Must name a member of Option.Type.EInteger; OnAfterValidate checks this.
			/// </summary>
			public Swift.Infra.NFlyweight.Text CombatAttack;
			public Swift.Infra.NFlyweight.Integer CombatHPRatio;
			public Swift.Infra.NFlyweight.Integer CombatMPRatio;
			
			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.SkillSet.Flyweight> BuySkillSet;
			public Swift.Infra.NFlyweight.Elements<SkillElement> SkillBase;
			/// <summary>
			/// SkillBase and SkillDeck share the SkillElement type; only the column name tells them
			/// apart.
			/// </summary>
			public Swift.Infra.NFlyweight.Elements<SkillElement> SkillDeck;
			public Swift.Infra.NFlyweight.Elements<ItemElement> Suit;

			public Swift.Infra.NFlyweight.Integer Money;
			public Swift.Infra.NFlyweight.Integer GoldLeaf;

			public Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.Combo.Flyweight> Combo;

            public object WeaponTypeObject { get; set; }
            
            /// <summary>
            /// Both level trees start empty in the constructor; OnBinaryAfterLink reads only
            /// LevelTree.
            /// </summary>
            public System.Collections.Generic.Dictionary<int, JobLevel.Flyweight> ToolkitLevelTree { get; private set; }
			public System.Collections.Generic.Dictionary<int, JobLevel.BinaryFlyweight> LevelTree { get; private set; }

			public Flyweight()
			{
				this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
				this.Index = new Swift.Infra.NFlyweight.Index("Index", this);

				this.SheetClass = new Swift.Infra.NFlyweight.CodeRef<Class.Flyweight>("Class", this);
				this.Race = new Swift.Infra.NFlyweight.CodeRef<Race.Flyweight>("Race", this);
				this.Actor = new Logic.NTable.NSubFlyweight.Actor.Flyweight("Actor", this);
				this.WeaponType = new Swift.Infra.NFlyweight.Text("WeaponType", this);

                this.StartLevel = new Swift.Infra.NFlyweight.Integer("StartLevel", this);

				this.StatAttackRate = new Swift.Infra.NFlyweight.Integer("StatAttackRate", this);
				this.StatDefenseRate = new Swift.Infra.NFlyweight.Integer("StatDefenseRate", this);
				this.StatHealthRate = new Swift.Infra.NFlyweight.Integer("StatHealthRate", this);
				this.StatManaRate = new Swift.Infra.NFlyweight.Integer("StatManaRate", this);
				this.StatCriticalRate = new Swift.Infra.NFlyweight.Integer("StatCriticalRate", this);

				this.WeaponMainOption = new Swift.Infra.NFlyweight.Text("WeaponMainOption", this);

				this.CombatAttack = new Swift.Infra.NFlyweight.Text("CombatAttack", this);
				this.CombatHPRatio = new Swift.Infra.NFlyweight.Integer("CombatHPRatio", this);
				this.CombatMPRatio = new Swift.Infra.NFlyweight.Integer("CombatMPRatio", this);

				this.BuySkillSet = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.SkillSet.Flyweight>("BuySkillSet", this);
				this.SkillBase = new Swift.Infra.NFlyweight.Elements<SkillElement>("SkillBase", this);
				this.SkillDeck = new Swift.Infra.NFlyweight.Elements<SkillElement>("SkillDeck", this);
				this.Suit = new Swift.Infra.NFlyweight.Elements<ItemElement>("Suit", this);
				
				this.Money = new Swift.Infra.NFlyweight.Integer("Money", this);
				this.GoldLeaf = new Swift.Infra.NFlyweight.Integer("GoldLeaf", this);
				
				this.Combo = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NBattle.Combo.Flyweight>("Combo", this);

                this.LevelTree = new System.Collections.Generic.Dictionary<int, JobLevel.BinaryFlyweight>();
                this.ToolkitLevelTree = new System.Collections.Generic.Dictionary<int, JobLevel.Flyweight>();

				this.StatAttackRate.SetDefault(1);
				this.StatDefenseRate.SetDefault(1);
				this.StatHealthRate.SetDefault(1);
				this.StatManaRate.SetDefault(1);
				this.StatCriticalRate.SetDefault(1);

				// Defaults are WeaponType "OneHand", GoldLeaf 0 and both combat ratios 1; Combo
				// may be left empty.
				this.WeaponType.SetDefault("OneHand");
				this.GoldLeaf.SetDefault(0);
				this.CombatHPRatio.SetDefault(1);
				this.CombatMPRatio.SetDefault(1);

				this.Combo.SetNullable();
			}

		/// <summary>
		/// Runs over every job. For each job it keeps one running total per skill key across
		/// LevelTree, in the order the dictionary enumerates. It stores the total so far into each
		/// level's AccumulateSkillPointTree. Example: level 1 grants skill 5 two points and level 2
		/// grants three more, so level 1 stores 2 and level 2 stores 5.
		/// </summary>
		public static void OnBinaryAfterLink()
		{
			foreach (Swift.Infra.NFlyweight.AFlyweight aFlyweight in Static.Instance.Container)
			{
				var flyweight = aFlyweight as Flyweight;

				// Created fresh for each job, so totals never carry over from one job to the next.
				var skillPointTable = new System.Collections.Generic.Dictionary<ushort, int>();

				foreach (System.Collections.Generic.KeyValuePair<int, JobLevel.BinaryFlyweight> pair in flyweight.LevelTree)
				{
					var jobLevelFlyweight = pair.Value;

					// A level gets an accumulated entry only for skills in its own SkillPointTree.
					// If level 2 grants nothing for skill 5, it has no entry for it, yet level 3's
					// total still counts the earlier grants.
					foreach (System.Collections.Generic.KeyValuePair<ushort, int> skillPoint in jobLevelFlyweight.SkillPointTree)
					{
						var key = skillPoint.Key;
						var value = skillPoint.Value;

						int ignore;

						// The first time a key is seen, its total starts at this level's value.
						if (skillPointTable.TryGetValue(key, out ignore) == false)
						{
							skillPointTable.Add(key, value);
						}
						else
						{
							skillPointTable[key] += value;
						}

						if (jobLevelFlyweight.AccumulateSkillPointTree.TryGetValue(key, out ignore) == false)
						{
							jobLevelFlyweight.AccumulateSkillPointTree.Add(key, 0);
						}

						// Assigns rather than adds, so running the pass again gives the same
						// totals.
						jobLevelFlyweight.AccumulateSkillPointTree[key] = skillPointTable[key];
					}
				}
			}
		}
		}

		private class Extend : Swift.Infra.NFlyweight.IExtend
		{
			public Extend()
			{
			}

			#region IExtend Members
			public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) { }
			public void OnAfterLink() { }

			/// <summary>
			/// Checks every loaded job after validation.
			/// </summary>
			public void OnAfterValidate()
            {
				foreach (Swift.Infra.NFlyweight.AFlyweight aFlyweight in Static.Instance.Container)
                {
                    var flyweight = aFlyweight as Flyweight;

                    // Enum.IsDefined with a string argument matches member names case-sensitively,
                    // so any text that is not an exact EInteger name fails.
                    var containsType = System.Enum.IsDefined(typeof(Logic.NTable.NSubFlyweight.Option.Type.EInteger), flyweight.CombatAttack.Value);
                    if (containsType == false)
                    {
                        // The message carries the job code and the rejected value.
                        Swift.Infra.NSheet.Static.Error.ValidateFail("Job.CombatAttack is not defined. / Code : " + flyweight.Code.Value + " / CombatAttack : " + flyweight.CombatAttack.Value);
                    }
                }
            }
			#endregion
		}

		/// <summary>
		/// Singleton facade whose Container holds all the Job rows iterated above.
		/// </summary>
		public class Static : Swift.Infra.NFlyweight.Facade<Job.Flyweight>
		{
			private static Static instance = new Static();
			public static Static Instance
			{
				get { return instance; }
			}

			public Static() : base(new Extend())
			{
			}
		}
	}
}
