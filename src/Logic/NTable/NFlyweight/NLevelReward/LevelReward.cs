/*
 * Defines level reward rows and groups them by their Group column. Each row carries a level,
 * currency amounts, an item code and count, a count-limit index, and two nullable sub-records: a
 * character creation time window and a purchase level range. OnAfterLoad turns the Group text into
 * EGroup and attaches the row to a shared Group object in GroupTree. The first row of each group
 * fixes that group's settings, and later rows are checked against them during load and validation.
 * SearchCountLimit returns the rows of one group and count-limit index sorted by level.
 */
using System;
using System.Collections.Generic;
namespace Logic.NTable.NFlyweight.NLevelReward
{
	public class LevelReward
	{
		#region Flyweight
		[Swift.Infra.NFlyweight.Flyweight("LevelReward")]
		public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
		{
            /// <summary>
            /// OnAfterLoad accepts only these exact, case-sensitive spellings in the Group column;
            /// any other text is reported as a load failure.
            /// </summary>
            public enum EGroup
            {
                Normal,
                Limited,
                LimitedNew,
                LimitedHigh,
                LevelRewardNew_20170831,
            }
            public Swift.Infra.NFlyweight.Index Index;
			public Swift.Infra.NFlyweight.Integer CountLimitIndex;
			public Swift.Infra.NFlyweight.Integer Level;
			public Swift.Infra.NFlyweight.Integer GoldLeaf;
			public Swift.Infra.NFlyweight.Integer BonusCrystal;
			Swift.Infra.NFlyweight.Text ItemCode;
			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item;
			public Swift.Infra.NFlyweight.Integer ItemCount;
			public Swift.Infra.NFlyweight.Text Group;
			public EGroup eGroup;
			public CharacterCreateTimeSub CharacterCreateTime;
			public CheckBuyLevelSub CheckBuyLevel;
			public Group group { get; set; }

			/// <summary>
			/// Resolves the item by its code string through the Item binary container on first
			/// access and caches a non-null result; an empty or unknown code causes a new lookup on
			/// every access.
			/// </summary>
			public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Item
			{
				get
				{
					if (item == null)
						item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(this.ItemCode.Value);
					return item;
				}
			}

            public class CharacterCreateTimeSub : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Swift.Infra.NFlyweight.DateTime Begin;
                public Swift.Infra.NFlyweight.DateTime End;

                public CharacterCreateTimeSub(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
                {
                    this.Begin = new Swift.Infra.NFlyweight.DateTime("Begin", this);
                    this.End = new Swift.Infra.NFlyweight.DateTime("End", this);
                }

            }

            /// <summary>
            /// Purchase level range whose Min and Max default to 1 and 9999, the same values that
            /// Group starts with.
            /// </summary>
            public class CheckBuyLevelSub : Swift.Infra.NFlyweight.SubFlyweight
            {
                public Swift.Infra.NFlyweight.Integer Min;
                public Swift.Infra.NFlyweight.Integer Max;

                public CheckBuyLevelSub(string name, Swift.Infra.NFlyweight.AFlyweight flyweight) : base(name, flyweight)
                {
                    this.Min = new Swift.Infra.NFlyweight.Integer("Min", this);
                    this.Max = new Swift.Infra.NFlyweight.Integer("Max", this);
                    Min.SetDefault(1);
                    Max.SetDefault(9999);
                }
            }


            public Flyweight()
			{
				this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
				this.CountLimitIndex = new Swift.Infra.NFlyweight.Integer("CountLimitIndex", this);
				this.Level = new Swift.Infra.NFlyweight.Integer("Level", this);
				this.GoldLeaf = new Swift.Infra.NFlyweight.Integer("GoldLeaf", this);
				this.BonusCrystal = new Swift.Infra.NFlyweight.Integer("BonusCrystal", this);
				this.ItemCode = new Swift.Infra.NFlyweight.Text("ItemCode", this);
				this.ItemCount = new Swift.Infra.NFlyweight.Integer("ItemCount", this);
				this.Group = new Swift.Infra.NFlyweight.Text("Group", this);
                this.CharacterCreateTime = new CharacterCreateTimeSub("CharacterCreateTime", this);
                this.CheckBuyLevel = new CheckBuyLevelSub("CheckBuyLevel", this);


				this.CountLimitIndex.SetDefault(0);
				this.Level.SetDefault(0);
				this.GoldLeaf.SetDefault(0);
				this.BonusCrystal.SetDefault(0);
				this.ItemCode.SetDefault(string.Empty);
				this.ItemCount.SetDefault(0);
                this.CharacterCreateTime.SetNullable();
                this.CheckBuyLevel.SetNullable();
			}
		}

		#endregion

		#region Extend
		class Extend : Swift.Infra.NFlyweight.IExtend
		{
			public Extend()
			{
			}

			/// <summary>
			/// Maps the Group text to eGroup. On an unknown value it reports an error and returns
			/// early, so the row is neither attached to a group nor counted in the checks below.
			/// </summary>
			public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight aflyweight, System.Collections.Generic.Dictionary<string, string> row)
			{
				Flyweight flyweight = aflyweight as Flyweight;
				if (flyweight.Group.Value == "Normal")   
				{
					flyweight.eGroup = Flyweight.EGroup.Normal;
				}
				else if (flyweight.Group.Value == "Limited") 
				{
                    flyweight.eGroup = Flyweight.EGroup.Limited;
				}
                else if (flyweight.Group.Value == "LimitedNew")
                {
                    flyweight.eGroup = Flyweight.EGroup.LimitedNew;
                }
                else if (flyweight.Group.Value == "LimitedHigh")
                {
                    flyweight.eGroup = Flyweight.EGroup.LimitedHigh;
                }
                else if (flyweight.Group.Value == "LevelRewardNew_20170831")  
				{
                    flyweight.eGroup = Flyweight.EGroup.LevelRewardNew_20170831;
				}
				else 
				{
                    Swift.Infra.NSheet.Static.Error.ValueLoadFail("LevelReward Wrong Group " + flyweight.Group.Value);
					return;
				}

                // The first row loaded for a group creates the Group object and copies its
                // CheckBuyLevel range and, when present, its CharacterCreateTime window into it;
                // rows loaded afterwards only join the existing Group.
                Group group = null;
				if (false == Static.Instance.GroupTree.TryGetValue(flyweight.eGroup, out group))
				{
					group = new Group();
					group.eType = flyweight.eGroup; 
					group.CheckBuyLevelMin = flyweight.CheckBuyLevel.Min.Value; 
					group.CheckBuyLevelMax = flyweight.CheckBuyLevel.Max.Value;
                    if (!flyweight.CharacterCreateTime.Null)
                    {
                        group.Begin = flyweight.CharacterCreateTime.Begin.Value;
                        group.End = flyweight.CharacterCreateTime.End.Value;
                    }

					Static.Instance.GroupTree.Add(group.eType, group);
				}

				flyweight.group = group;
				group.dicFilweights.Add(flyweight.Index.Value, flyweight);

				// All rows in a group with a non-zero CountLimitIndex must share that value. For
				// example, rows with 3 and then 5 report an error, and CountLimiter ends as 5
				// because the last value is always stored.
				if (flyweight.CountLimitIndex.Value != 0)
				{
					if (group.CountLimiter != 0 && group.CountLimiter != flyweight.CountLimitIndex.Value)
					{
                        Swift.Infra.NSheet.Static.Error.ValueLoadFail("LevelReward Wrong CountLimitIndex " + flyweight.CountLimitIndex.Value);
					}
					group.CountLimiter = flyweight.CountLimitIndex.Value;
				}


				// Rows that fill CheckBuyLevel must match the range the group took from its first
				// row; rows that leave it empty are not checked.
				if (flyweight.CheckBuyLevel.Null == false)
				{
					if (group.CheckBuyLevelMin != flyweight.CheckBuyLevel.Min.Value
						|| group.CheckBuyLevelMax != flyweight.CheckBuyLevel.Max.Value)
					{
                        Swift.Infra.NSheet.Static.Error.ValueLoadFail("LevelReward Wrong CheckBuyLevel " + flyweight.Index.Value);
					}
				}
			}


			public void OnAfterLink()
			{
			}


			/// <summary>
			/// Runs after every row has loaded and checks each row that has a CharacterCreateTime
			/// against its group's window. If the group's first row had no window, the group keeps
			/// default DateTime values, so any later row with a window fails validation.
			/// </summary>
			public void OnAfterValidate()
			{
				foreach (Swift.Infra.NFlyweight.AFlyweight af in Static.Instance.Container)
				{
					Flyweight flyweight = af as Flyweight;
					if (flyweight.CharacterCreateTime.Null == true)
						continue;
                    if (flyweight.group.Begin != flyweight.CharacterCreateTime.Begin.Value || flyweight.group.End != flyweight.CharacterCreateTime.End.Value)
                    {
                        Swift.Infra.NSheet.Static.Error.ValidateFail("LevelReward Wrong CharacterCreateTime " + flyweight.Index);
                    }
				}
			}

		}
		#endregion





        /// <summary>
        /// Settings shared by all rows of one EGroup. dicFilweights maps each row's Index to the
        /// row, and CountLimiter stays 0 until some row sets a non-zero CountLimitIndex.
        /// </summary>
        public class Group
        {
            public Flyweight.EGroup eType;
            public DateTime Begin;
            public DateTime End;
            public int CountLimiter;
            public int CheckBuyLevelMin = 1, CheckBuyLevelMax = 9999;
            public Dictionary<ushort, Flyweight> dicFilweights = new Dictionary<ushort, Flyweight>();
        }

        #region Static
        public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            public Dictionary<Flyweight.EGroup, Group> GroupTree = new Dictionary<Flyweight.EGroup, Group>();
            public Static() : base(new Extend())
            {
            }

            /// <summary>
            /// Unlike the other tables, this singleton is created lazily on first access to
            /// Instance.
            /// </summary>
            static Static instance = null;
            public static Static Instance {
                get {
                    if (instance == null)
                        instance = new Static();
                    return instance;
                }
            }

            //정렬한 세팅을 가져옵니다.
            static Comparison<Flyweight> alv;
            /// <summary>
            /// Filters on both the count-limit index and the group, then sorts by Level in
            /// ascending order; List.Sort is not stable, so rows with equal levels can come back in
            /// any order.
            /// </summary>
            public static List<Flyweight> SearchCountLimit(int countlimitIndex, Flyweight.EGroup group)
            {
                List<Flyweight> list = new List<Flyweight>();
                foreach (Swift.Infra.NFlyweight.AFlyweight fs in Instance.Container)
                {
                    Flyweight flyweight = fs as Flyweight;
                    if (countlimitIndex != flyweight.CountLimitIndex.Value)
                        continue;
                    if (group != flyweight.eGroup)
                        continue;
                    list.Add(flyweight);
                }
                list.Sort((a, b) => { return a.Level.Value.CompareTo(b.Level.Value); });

                return list;
            }
        }
        #endregion
    }
}
