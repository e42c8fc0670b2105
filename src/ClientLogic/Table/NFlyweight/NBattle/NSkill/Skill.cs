/*
 * Defines the client skill table in two forms, the sheet-loaded Flyweight and the compact
 * BinaryFlyweight, each paired with a logic-side skill. Serializer.Serialize writes each sheet
 * row's client fields, then its logic pair's data. Deserialize reads rows back until the code read
 * fails, building a BinaryFlyweight with its Logic pair and registering both by code and by index.
 * Link then chains logic skills into upgrade sequences through Upgrade.Skill, and Validate, which
 * needs those links, marks each skill's root and tail. DescriptionSet lookups use the root's code,
 * so they depend on Validate.
 */
using System.Collections.Generic;
using Swift.Infra.IO;
using Swift.Infra.NSheet;
using Swift.Infra.NFlyweight;
using Logic.NTable.NFlyweight.NBattle.NSkill;
using PairBinaryFlyweight = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight;
using PairStatic = Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static;

namespace ClientLogic.Table.NFlyweight.NBattle.NSkill
{
	public class Skill
	{
		[Flyweight("Client.Skill")]
		public class Flyweight : AFlyweight
		{
			/// <summary>
			/// Nullable sub-record with the skill's language strings; the Code member is loaded
			/// from the column named Name, not Code.
			/// </summary>
			public class LanguageFlyweight : SubFlyweight
			{
				public LanguageFlyweight(string name, AFlyweight flyweight)
					: base(name, flyweight)
				{
					Code = new Text("Name", this);
					Type = new Text("Type", this);
				}

				public Text Code;
				public Text Type;
			}

			/// <summary>
			/// One sound cue: a reference to a sound row and the time it starts.
			/// </summary>
			public class SoundElement : AElement
			{
				public SoundElement()
				{
					Index = new IndexRef<ClientLogic.Table.NFlyweight.NSound.Sound.Flyweight>("Index", this);
					StartTime = new Integer("StartTime", this);
				}
				public IndexRef<ClientLogic.Table.NFlyweight.NSound.Sound.Flyweight> Index;
				public Integer StartTime;
			}

			public Skill.Flyweight.LanguageFlyweight Language;

			/// <summary>
			/// 语言的描述不再放在技能的表上，因为按职业技能也有描述，每个描述都有不同的技能id
			/// </summary>
			private DescriptionSet.Flyweight descriptionSet = null;
			public DescriptionSet.Flyweight DescriptionSet
			{
				get
				{
					// Searches by the code of the logic skill's rootFlyweight, so every skill in
					// an upgrade chain gets the set found for its root; a found set is cached, a
					// null result is searched again on the next access.
					if (descriptionSet == null)
						descriptionSet = ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.Container.SearchCode(Logic.rootFlyweight.Code.Value);
					return descriptionSet;
				}
			}
			public Code Code;
			public Index Index;
			public Active Active;
			public Text AnimationName;
			public Integer AttackKey;
			public Elements<Skill.Flyweight.SoundElement> Sound;
			public Text SkillMenuIcon;									// 技能图标（技能选择菜单）
			public Text FieldIcon;										// 技能图标（战斗页面）
			public CodeRef<ClientLogic.Table.NFlyweight.NCharacter.Facial.Flyweight> FaceAction;	// 技能对应的表情状态
			public Integer Sort;
			public Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Flyweight Logic
			{
				get
				{
					// The as cast yields null if the inherited pair is not a logic skill
					// flyweight.
					return pair as Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Flyweight;
				}
			}

			public Flyweight()
			{
				Code = new Code("Code", this);
				Index = new Index("Index", this);
				Active = new Active("Active", this);
				AnimationName = new Text("AnimationName", this);
				AnimationName.SetDefault(string.Empty);
				AttackKey = new Integer("AttackKey", this);
				AttackKey.SetDefault(-1);
				Sound = new Elements<SoundElement>("Sound", this);
				SkillMenuIcon = new Text("SkillMenuIcon", this);
				FieldIcon = new Text("FieldIcon", this);
				FaceAction = new CodeRef<ClientLogic.Table.NFlyweight.NCharacter.Facial.Flyweight>("FaceAction", this);
				Sort = new Integer("Sort", this);
				Language = new Skill.Flyweight.LanguageFlyweight("Language", this);
				// Active, FaceAction and Language may be absent from a row; both icons fall back
				// to blank64, Sort to 0 and AttackKey to -1.
				Active.SetNullable();			
				SkillMenuIcon.SetDefault("blank64");
				FieldIcon.SetDefault("blank64");
				FaceAction.SetNullable();
				Language.SetNullable();
				Sort.SetDefault(0);
			}
		}

		class Extend : IExtend
		{
			public Extend() { }
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
			{
			}
			public void OnAfterLink() { }
			public void OnAfterValidate() { }
		}

		/// <summary>
		/// Runtime form rebuilt from the binary stream; links to other tables are held as resolved
		/// flyweights instead of sheet fields.
		/// </summary>
		public class BinaryFlyweight
		{
			/// <summary>
			/// 语言的描述不再放在技能的表上，因为按职业技能也有描述，每个描述都有不同的技能id
			/// </summary>
			private DescriptionSet.BinaryFlyweight descriptionSet = null;
			public DescriptionSet.BinaryFlyweight DescriptionSet
			{
				get
				{
					if (descriptionSet == null)
						descriptionSet = ClientLogic.Table.NFlyweight.NBattle.NSkill.DescriptionSet.Static.Instance.BinaryContainer.SearchCode(Logic.rootFlyweight.Code);
					return descriptionSet;
				}
			}

			public class SoundElement
			{
				public int StartTime;
				public ClientLogic.Table.NFlyweight.NSound.Sound.Flyweight Index;
			}

			public class LanguageFlyweight
			{
				public bool Null = false;
				public string Code;
				public string Type;

				public LanguageFlyweight() { }		

				/// <summary>
				/// Writes the Code member first and the Type member second; Deserialize assigns
				/// them back in that same order.
				/// </summary>
				public static void Serialize(Skill.Flyweight.LanguageFlyweight flyweight, AWriter writer)
				{
					bool Null = flyweight.Null;
					writer.Write(Null);
					if (Null)
						return;
					string type = flyweight.Code.Value;
					string Code = flyweight.Type.Value;
					writer.Write(type);
					writer.Write(Code);
				}

				public static void Deserialize(Skill.BinaryFlyweight.LanguageFlyweight flyweight, AReader reader)
				{
					bool Null;
					reader.Read(out Null);
					flyweight.Null = Null;
					if (flyweight.Null)
						return;
					string type;
					string code;
					reader.Read(out type);
					reader.Read(out code);
					flyweight.Code = type;
					flyweight.Type = code;
				}
			}

			public string Code;
			public ushort Index;
			public int AttackKey;
			public string SkillMenuIcon;
			public string FieldIcon;
			public int Sort;
			public Skill.BinaryFlyweight.LanguageFlyweight Language = new Skill.BinaryFlyweight.LanguageFlyweight();
			public ClientLogic.Table.NFlyweight.NCharacter.Facial.Flyweight FaceAction;
			public BinaryActive Active = new BinaryActive();
			public List<Skill.BinaryFlyweight.SoundElement> Sound = new List<Skill.BinaryFlyweight.SoundElement>();
			public Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight Logic = new Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight();	
			public BinaryFlyweight()
				: base()
			{
				// Back-links the logic pair so it can reach this client object.
				Logic.pair = this;
			}
		}

		public class Serializer : ISerializer
		{
			public Serializer()
				: base()
			{
			}

			/// <summary>
			/// Field order here is exactly the read order in Deserialize, with the logic pair's own
			/// data written last.
			/// </summary>
			public void Serialize(Swift.Infra.IO.AWriter writer)
			{
				foreach (AFlyweight item in Static.Instance.Container)
				{
					Skill.Flyweight a = item as Skill.Flyweight;
					string Code = a.Code.Value;
					ushort Index = a.Index.Value;
					int AttackKey = a.AttackKey.Value;
					string SkillMenuIcon = a.SkillMenuIcon.Value;
					string FieldIcon = a.FieldIcon.Value;
					int Sort = a.Sort.Value;
					// The facial flyweight's HandleIndex is written, and 0 stands for no face
					// action; Deserialize resolves it through HandleIndexTree.
					ushort FaceAction = a.FaceAction.Flyweight == null ? (ushort)0 : a.FaceAction.Flyweight.HandleIndex;
					writer.Write(Code);
					writer.Write(Index);
					writer.Write(AttackKey);
					writer.Write(SkillMenuIcon);
					writer.Write(FieldIcon);
					writer.Write(Sort);
					writer.Write(FaceAction);
					Skill.BinaryFlyweight.LanguageFlyweight.Serialize(a.Language, writer);					
					BinaryActive.Serialize(a.Active, writer);
					int Count = a.Sound.Count;
					writer.Write(Count);
					foreach (Skill.Flyweight.SoundElement element in a.Sound)
					{
						int StartTime = element.StartTime.Value;
						ushort Sound;
						// The sound is written by its Index value, not a handle, and read back
						// through SearchIndex; 0 marks a missing sound.
						Sound = element.Index.Flyweight == null ? (ushort)0 : element.Index.Flyweight.Index.Value;
						writer.Write(StartTime);
						writer.Write(Sound);
					}
					PairBinaryFlyweight.Serialize(a.Logic, writer);
				}
			}

			public void Deserialize(Swift.Infra.IO.AReader reader)
			{
				while (true)
				{
					string Code;
					// A failed read of the code string ends the stream, so every row must begin
					// with its code.
					bool isEnd = reader.Read(out Code);
					if (!isEnd)
						break;
					Skill.BinaryFlyweight a = new Skill.BinaryFlyweight();
					ushort Index;
					reader.Read(out Index);
					int AttackKey;
					reader.Read(out AttackKey);
					string SkillMenuIcon;
					reader.Read(out SkillMenuIcon);
					string FieldIcon;
					reader.Read(out FieldIcon);
					int Sort;
					reader.Read(out Sort);
					ushort FaceAction;
					reader.Read(out FaceAction);
					a.Code = Code;
					a.Index = Index;
					a.AttackKey = AttackKey;
					a.SkillMenuIcon = SkillMenuIcon;
					a.FieldIcon = FieldIcon;
					a.Sort = Sort;
					ClientLogic.Table.NFlyweight.NCharacter.Facial.Static.Instance.HandleIndexTree.TryGetValue(FaceAction, out a.FaceAction);
					Skill.BinaryFlyweight.LanguageFlyweight.Deserialize(a.Language, reader);
					BinaryActive.Deserialize(a.Active, reader);
					int Count;
					reader.Read(out Count);
					for (int i = 0; i < Count; i++)
					{
						int StartTime;
						reader.Read(out StartTime);
						ushort SoundIndex;
						reader.Read(out SoundIndex);
						Skill.BinaryFlyweight.SoundElement element = new Skill.BinaryFlyweight.SoundElement();
						element.StartTime = StartTime;
						element.Index = ClientLogic.Table.NFlyweight.NSound.Sound.Static.Instance.Container.SearchIndex(SoundIndex);
						a.Sound.Add(element);
					}
					// Registered under both code and index so that either key finds the row.
					Skill.Static.Instance.BinaryContainer.Insert(a.Code, a);
					Skill.Static.Instance.BinaryContainer.Insert(a.Index, a);


					// The pair's code and index come from the client row; its remaining data is
					// read next, where Serialize wrote it after the sounds.
					a.Logic.Code = Code;
					a.Logic.Index = Index;
					PairBinaryFlyweight.Deserialize(a.Logic, reader);
					PairStatic.Instance.BinaryContainer.Insert(a.Code, a.Logic);
					PairStatic.Instance.BinaryContainer.Insert(a.Index, a.Logic);					
				}
			}

			/// <summary>
			/// Turns each logic skill's Upgrade.Skill into a two-way link: the skill points forward
			/// to next and next points back to it. The per-skill Active and Passive link hooks run
			/// inside the loop, the skill-set hook once after it.
			/// </summary>
			public void Link()
			{
				foreach (PairBinaryFlyweight item in PairStatic.Instance.BinaryContainer)
				{
					PairBinaryFlyweight a = item;
					PairBinaryFlyweight next = a.Upgrade.Skill;
					if (next == null)
					{
						a.nextFlyweight = null;
					}
					else
					{
						a.nextFlyweight = next;
						next.prevFlyweight = a;
					}

					a.Active.OnAfterLink(a);
					a.Passive.OnAfterLink(a);
				}
				Logic.NTable.NFlyweight.NBattle.SkillSet.Flyweight.OnBinaryAfterLink();
			}

			/// <summary>
			/// Needs the prev and next pointers from Link. Skills are visited in container order,
			/// and later walks reuse root and tail values already stored on predecessors.
			/// </summary>
			public void Validate()
			{
				foreach (PairBinaryFlyweight item in PairStatic.Instance.BinaryContainer)
				{
					PairBinaryFlyweight a = item;
					PairBinaryFlyweight prev = a.prevFlyweight;
					if (prev == null)
					{
						a.root = true;
						a.rootFlyweight = a;
						// Only a chain head numbers its chain: each skill gets the count of
						// earlier skills without an SPParentSkill. For A, B, C where only B has
						// one, A gets 0, B gets 1 and C gets 1.
						int accumulatePoint = 0;
						for (PairBinaryFlyweight flyweight = a; flyweight != null; flyweight = flyweight.nextFlyweight)
						{
							flyweight.accumulatePoint = accumulatePoint;
							if (flyweight.Upgrade.SPParentSkill == null)
							{
								accumulatePoint++;
							}
						}
					}
					else
					{
						// Walks back until a predecessor already knows its root and takes that
						// root, or else stops at the skill with no prevFlyweight.
						PairBinaryFlyweight flyweight = a;
						while (flyweight.prevFlyweight != null)
						{
							if (flyweight.prevFlyweight.rootFlyweight != null)
							{
								flyweight = flyweight.prevFlyweight.rootFlyweight;
								break;
							}
							else
							{
								flyweight = flyweight.prevFlyweight;
								continue;
							}
						}
						a.root = false;
						a.rootFlyweight = flyweight;
					}

					PairBinaryFlyweight next = a.nextFlyweight;
					if (next == null)
					{
						a.tail = true;
						a.tailFlyweight = a;
					}
					else
					{
						// Walks forward to the skill with no nextFlyweight, but if the current
						// skill's predecessor already has a tailFlyweight, takes that instead.
						PairBinaryFlyweight flyweight = a;
						while (flyweight.nextFlyweight != null)
						{
							if (flyweight.prevFlyweight != null && flyweight.prevFlyweight.tailFlyweight != null)
							{
								flyweight = flyweight.prevFlyweight.tailFlyweight;
								break;
							}
							else
							{
								flyweight = flyweight.nextFlyweight;
								continue;
							}
						}
						a.tail = false;
						a.tailFlyweight = flyweight;
					}
				}
			}
		}

		public class Static : Facade<Skill.Flyweight>
		{
			/// <summary>
			/// Created on the first read of Instance.
			/// </summary>
			private static Skill.Static instance = null;
			public static Skill.Static Instance
			{
				get
				{
					if (instance == null)
						instance = new Skill.Static();
					return instance;
				}
			}

			public BinaryContainer<Skill.BinaryFlyweight> BinaryContainer { get; private set; }

			public Static() : base(new Extend())
			{
				// Pairs the sheet container with the logic skill container; Flyweight.Logic reads
				// the pair this sets up.
				Container.Pair = PairStatic.Instance.Container;
				BinaryContainer = new BinaryContainer<Skill.BinaryFlyweight>();
				// This serializer fills both the client BinaryContainer and the logic-side one.
				SetSerializer(new Skill.Serializer());
			}
		}
	}
}
