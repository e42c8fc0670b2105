/*
 * Defines the sheet-backed tables for themed dungeons. A ThemaDungeon row names a dungeon type and
 * may reference a row in up to five other tables. Each table pairs a Flyweight with an Extend, and
 * its Static singleton hands that Extend to the Facade base class. In OnAfterLoad, NetPyramid and
 * QuestDungeon index their Mode elements by position, and QuizDungeon merges rows that share a
 * Code into one flyweight. ThemaDungeon groups its rows by type in OnAfterLink, and QuizDungeon
 * chains each dungeon's open times into a ring in OnAfterValidate.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using Swift.Infra.NSheet;

namespace Logic.NTable.NFlyweight.NThemaDungeon {
	public class ThemaDungeon {
		[Flyweight("ThemaDungeon")]
		public class Flyweight : AFlyweight {
			public Code Code;
			public Index Index;
			/// <summary>
			/// Built against Static.Instance.TypeRegister. Its Text is the key under which
			/// OnAfterLink files this row in DungeonTree.
			/// </summary>
			public StrategyRef DungeonType;
			public Integer WaitRoomStartCountdown;
			public Text QuickChatIconName;
			/// <summary>
			/// The constructor makes all five table references nullable, so a row may leave any of
			/// them empty.
			/// </summary>
			public CodeRef<DailyDungeon.Flyweight> DailyDungeon;
			public CodeRef<NetPyramid.Flyweight> NetPyramid;
			public CodeRef<MulungDojo.Flyweight> MulungDojo;
			public CodeRef<QuestDungeon.Flyweight> QuestDungeon;
			public CodeRef<QuizDungeon.Flyweight> QuizDungeon;

			public Flyweight() {
				this.Code = new Code("Code", this);
				this.Index = new Index("Index", this);
				this.DungeonType = new StrategyRef("DungeonType", this, Static.Instance.TypeRegister);
				this.WaitRoomStartCountdown = new Integer("WaitRoomStartCountdown", this);
				this.QuickChatIconName = new Text("QuickChatIconName", this);
				this.DailyDungeon = new CodeRef<DailyDungeon.Flyweight>("DailyDungeon", this);
				this.NetPyramid = new CodeRef<NetPyramid.Flyweight>("NetPyramid", this);
				this.MulungDojo = new CodeRef<MulungDojo.Flyweight>("MulungDojo", this);
				this.QuestDungeon = new CodeRef<QuestDungeon.Flyweight>("QuestDungeon", this);
				this.QuizDungeon = new CodeRef<QuizDungeon.Flyweight>("QuizDungeon", this);

				// QuickChatIconName defaults to "blank64" and WaitRoomStartCountdown defaults to
				// 0.
				this.QuickChatIconName.SetDefault("blank64");
				this.DailyDungeon.SetNullable();
				this.NetPyramid.SetNullable();
				this.MulungDojo.SetNullable();
				this.QuestDungeon.SetNullable();
				this.QuizDungeon.SetNullable();
				this.WaitRoomStartCountdown.SetDefault(0);
			}
		}

		private class Extend : IExtend {
			public Extend() { }

			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row) {
				return;
			}

			/// <summary>
			/// Builds DungeonTree by walking every loaded row and appending it to the list for its
			/// DungeonType text, creating that list the first time the text appears. Rows keep
			/// container order within each list. For example, rows A (QuizDungeon), B (NetPyramid)
			/// and C (QuizDungeon) give {"QuizDungeon": [A, C], "NetPyramid": [B]}.
			/// </summary>
			public void OnAfterLink() {
				foreach (AFlyweight _flyweight in ThemaDungeon.Static.Instance.Container) {
					ThemaDungeon.Flyweight flyweight = _flyweight as ThemaDungeon.Flyweight;

					List<ThemaDungeon.Flyweight> find;
					bool result = ThemaDungeon.Static.Instance.DungeonTree.TryGetValue(flyweight.DungeonType.Text, out find);
					if (!result) {
						find = new List<ThemaDungeon.Flyweight>();
						ThemaDungeon.Static.Instance.DungeonTree.Add(flyweight.DungeonType.Text, find);
					}
					find.Add(flyweight);
				}
			}
			
			public void OnAfterValidate() {
				return;
			}
		}

		public class Static : Facade<ThemaDungeon.Flyweight> {
			private static ThemaDungeon.Static instance = new ThemaDungeon.Static();
			public static ThemaDungeon.Static Instance {
				get { return instance; }
			}
			public Register TypeRegister = new Register();
			
			/// <summary>
			/// Extend.OnAfterLink fills this map, so it stays empty until that hook has run.
			/// </summary>
			private Dictionary<string, List<ThemaDungeon.Flyweight>> dungeonTree = new Dictionary<string, List<ThemaDungeon.Flyweight>>();
			public Dictionary<string, List<ThemaDungeon.Flyweight>> DungeonTree { get { return this.dungeonTree; } }

			public Static() : base(new ThemaDungeon.Extend()) {
				// The five registered names match the five CodeRef columns of
				// ThemaDungeon.Flyweight.
				this.TypeRegister.Regist("DailyDungeon");
				this.TypeRegister.Regist("NetPyramid");
				this.TypeRegister.Regist("MulungDojo");
				this.TypeRegister.Regist("QuestDungeon");
				this.TypeRegister.Regist("QuizDungeon");
			}
		}
	}

	public class NetPyramid {
		/// <summary>
		/// One entry of a mode's Eye list. It holds only a reference into the NNetPyramid.EyeItem
		/// table.
		/// </summary>
		public class EyeData : AElement {
			public CodeRef<NNetPyramid.EyeItem.Flyweight> Code;

			public EyeData() {
				this.Code = new CodeRef<NNetPyramid.EyeItem.Flyweight>("Code", this);
			}
		}
		
		/// <summary>
		/// One element of a NetPyramid row's Mode list. It carries level and user bounds, life and
		/// starting points, a reward item reference, an Eye list and three text fields.
		/// </summary>
		public class ModeElement : AElement {
			public Integer MinLevel;
			public Integer MaxLevel;
			public Integer StartMinUser;
			public Integer MaxUser;
			public Integer MaxLife;
			public Integer InitPoint;
			public CodeRef<NNetPyramid.NetPyramidRewardItem.Flyweight> RewardItem;
			public Elements<EyeData> Eye;
			public Text NameLanguage;
			public Text BootyLanguage;
			public Text SpriteName;

			public ModeElement() {
				this.MinLevel = new Integer("MinLevel", this);
				this.MaxLevel = new Integer("MaxLevel", this);
				this.StartMinUser = new Integer("StartMinUser", this);
				this.MaxUser = new Integer("MaxUser", this);
				this.MaxLife = new Integer("MaxLife", this);
				this.InitPoint = new Integer("InitPoint", this);
				this.RewardItem = new CodeRef<NNetPyramid.NetPyramidRewardItem.Flyweight>("RewardItem", this);
				this.Eye = new Elements<EyeData>("Eye", this);
				this.NameLanguage = new Text("NameLanguage", this);
				this.BootyLanguage = new Text("BootyLanguage", this);
				this.SpriteName = new Text("SpriteName", this);
			}
		}

		[Flyweight("NetPyramid")]
		public class Flyweight : AFlyweight {
			public Code Code;
			public Index Index;
			public Text BossLanguage;
			public Elements<ModeElement> Mode;
			
			/// <summary>
			/// Maps each Mode element's zero-based position to the element. Extend.OnAfterLoad
			/// fills it; the column declarations do not.
			/// </summary>
			private Dictionary<int, ModeElement> modeTree = new Dictionary<int, ModeElement>();
			public Dictionary<int, ModeElement> ModeTree { get { return this.modeTree; } }

			public Flyweight() {
				this.Code = new Code("Code", this);
				this.Index = new Index("Index", this);
				this.Mode = new Elements<ModeElement>("Mode", this);
				this.BossLanguage = new Text("BossLanguage", this);
			}
		}

		private class Extend : IExtend {
			public Extend() { }
			
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row) {
				NetPyramid.Flyweight current = flyweight as NetPyramid.Flyweight;

				int modeIndex = 0;
				// Keys follow the order in which Mode enumerates, so a row with three modes gets
				// keys 0, 1 and 2. A row with no modes leaves ModeTree empty.
				foreach (NetPyramid.ModeElement element in current.Mode) {
					current.ModeTree.Add(modeIndex, element);
					modeIndex++;
				}
			}

			public void OnAfterLink() {
				return;
			}

			public void OnAfterValidate() {
				return;
			}
		}
		
		public class Static : Facade<NetPyramid.Flyweight> {
			private static NetPyramid.Static instance = new NetPyramid.Static();
			public static NetPyramid.Static Instance {
				get { return instance; }
			}

			public Static() : base(new NetPyramid.Extend()) {

			}
		}
	}

	public class QuestDungeon {
		public class ModeElement : AElement {
			public Integer MinLevel;
			public Integer StartMinUser;
			public Integer MaxUser;
			public Text BossName;
			public Integer RecommendMinLv;
			public Integer RecommendMaxLv;
			public Integer RecommendCombat;

			public ModeElement() {
				this.MinLevel = new Integer("MinLevel", this);
				this.StartMinUser = new Integer("StartMinUser", this);
				this.MaxUser = new Integer("MaxUser", this);
				this.BossName = new Text("BossName", this);
				this.RecommendMinLv = new Integer("RecommendMinLv", this);
				this.RecommendMaxLv = new Integer("RecommendMaxLv", this);
				this.RecommendCombat = new Integer("RecommendCombat", this);
			}
		}

		[Flyweight("QuestDungeon")]
		public class Flyweight : AFlyweight {
			public Code Code;
			public Index Index;
			public Text DungeonName;
			public Elements<ModeElement> Mode;
			
			/// <summary>
			/// Reference into the NShop.CashRevive table. Unlike the ThemaDungeon references, it is
			/// not made nullable here.
			/// </summary>
			public CodeRef<NShop.CashRevive.Flyweight> CashReviveCode;

			/// <summary>
			/// Filled in Extend.OnAfterLoad with the same zero-based position scheme as
			/// NetPyramid's ModeTree.
			/// </summary>
			private Dictionary<int, ModeElement> modeTree = new Dictionary<int, ModeElement>();
			public Dictionary<int, ModeElement> ModeTree { get { return this.modeTree; } }

			public Flyweight() {
				this.Code = new Code("Code", this);
				this.Index = new Index("Index", this);
				this.Mode = new Elements<ModeElement>("Mode", this);
				this.DungeonName = new Text("DungeonName", this);
				this.CashReviveCode = new CodeRef<NShop.CashRevive.Flyweight>("CashReviveCode", this);
			}
		}

		private class Extend : IExtend {
			public Extend() { }
			
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row) {
				QuestDungeon.Flyweight current = flyweight as QuestDungeon.Flyweight;

				int modeIndex = 0;
				// For example, two Mode elements give keys 0 and 1.
				foreach (QuestDungeon.ModeElement element in current.Mode) {
					current.ModeTree.Add(modeIndex, element);
					modeIndex++;
				}
			}

			public void OnAfterLink() {
				return;
			}

			public void OnAfterValidate() {
				return;
			}
		}
		
		public class Static : Facade<QuestDungeon.Flyweight> {
			private static QuestDungeon.Static instance = new QuestDungeon.Static();
			public static QuestDungeon.Static Instance {
				get { return instance; }
			}

			public Static() : base(new QuestDungeon.Extend()) {

			}
		}
	}

	public class QuizDungeon {
		[Flyweight("QuizDungeon")]
		public class Flyweight : AFlyweight {
			//typecast
			public Text Code;
			public Integer QuestionCount;

			//sub flyweight
			public OpenTimeSub OpenTime;
			public RewardSub Reward;
			public ScheduleSub Schedule;

			/// <summary>
			/// Keyed by OpenTimeSub.Order across all rows merged under one Code. A repeated Order
			/// makes Dictionary.Add throw.
			/// </summary>
			private Dictionary<int, OpenTimeSub> openOrderTree = new Dictionary<int, OpenTimeSub>();
			private List<RewardSub> rewardList = new List<RewardSub>();

			/// <summary>
			/// Taken from the Schedule of the last merged row that has one. If no row has a
			/// Schedule, both stay default(DateTime).
			/// </summary>
			public System.DateTime StartTime;
			public System.DateTime EndTime;

			public Flyweight() {
				this.Code = new Text("Code", this);
				this.QuestionCount = new Integer("QuestionCount", this);
				this.OpenTime = new OpenTimeSub("OpenTime", this);
				this.Reward = new RewardSub("Reward", this);
				this.Schedule = new ScheduleSub("Schedule", this);

				this.QuestionCount.SetDefault(0);
				this.OpenTime.SetNullable();
				this.Reward.SetNullable();
				this.Schedule.SetNullable();
			}
			
			public Dictionary<int, OpenTimeSub> OpenOrderTree { get { return openOrderTree; } }
			public List<RewardSub> RewardList { get { return rewardList; } }

			public class OpenTimeSub : SubFlyweight {
				public Integer Order;
				public Integer Hour;
				public Integer Minute;

				/// <summary>
				/// Set only by Extend.OnAfterValidate, which links a dungeon's open times into a
				/// ring. Until then it is null.
				/// </summary>
				public OpenTimeSub Next;
				public OpenTimeSub(string name, AFlyweight flyweight) : base(name, flyweight) {
					this.Order = new Integer("Order", this);
					this.Hour = new Integer("Hour", this);
					this.Minute = new Integer("Minute", this);
				}
			}

			public class RewardSub : SubFlyweight {
				public Integer MinAnswer;
				public Integer MaxAnswer;
				public Text EventRewardCode;

				public RewardSub(string name, AFlyweight flyweight) : base(name, flyweight) {
					this.MinAnswer = new Integer("MinAnswer", this);
					this.MaxAnswer = new Integer("MaxAnswer", this);
					this.EventRewardCode = new Text("EventRewardCode", this);
				}
			}

			public class ScheduleSub : SubFlyweight {
				public Swift.Infra.NFlyweight.DateTime StartTime;
				public Swift.Infra.NFlyweight.DateTime EndTime;

				public ScheduleSub(string name, AFlyweight flyweight) : base(name, flyweight) {
					this.StartTime = new Swift.Infra.NFlyweight.DateTime("StartTime", this);
					this.EndTime = new Swift.Infra.NFlyweight.DateTime("EndTime", this);
				}
			}
		}

		private class Extend : IExtend {
			public Extend() { }

			/// <summary>
			/// Rows sharing a Code collapse onto one target: if the container has no entry for the
			/// Code, this row is inserted and becomes the target. Every row, including that first
			/// one, then adds its non-null parts to the target. For example, rows Q1 with Order 1,
			/// Q1 with Order 2, and Q1 with a Reward leave one Q1 entry holding two open times and
			/// one reward.
			/// </summary>
			public void OnAfterLoad(AFlyweight aFlyweight, Dictionary<string, string> row) {
				QuizDungeon.Flyweight flyweight = aFlyweight as QuizDungeon.Flyweight;
				QuizDungeon.Flyweight find = QuizDungeon.Static.Instance.Container.SearchCode(flyweight.Code.Value);

				if (find == null) {
					find = flyweight;
					QuizDungeon.Static.Instance.Container.Insert(flyweight.Code.Value, flyweight);
				}

				//이미 값이 있는 경우 join 시킨다.
				if (!flyweight.OpenTime.Null) {
					find.OpenOrderTree.Add(flyweight.OpenTime.Order.Value, flyweight.OpenTime);
				} 
				if (!flyweight.Reward.Null) {
					find.RewardList.Add(flyweight.Reward);
				}
				if (!flyweight.Schedule.Null) {
					// Each later row's Schedule overwrites the times set by an earlier row.
					find.StartTime = flyweight.Schedule.StartTime.Value;
					find.EndTime = flyweight.Schedule.EndTime.Value;
				}
			}

			public void OnAfterLink() {
				return;
			}

			/// <summary>
			/// Links each dungeon's open times in the order OpenOrderTree enumerates them. With
			/// Orders 1, 2 and 3 added in that order, the loop gives 1→2→3 and the closing step
			/// makes it 1→2→3→1. A single open time ends up pointing at itself.
			/// </summary>
			public void OnAfterValidate() {
				//linked list link
				foreach (AFlyweight _flyweight in QuizDungeon.Static.Instance.Container) {
					QuizDungeon.Flyweight current = _flyweight as QuizDungeon.Flyweight;
					// Reset for each dungeon, so chains never cross between Codes.
					QuizDungeon.Flyweight.OpenTimeSub prev = null;
					QuizDungeon.Flyweight.OpenTimeSub first = null;

					//foreach 내부에서 ref을 사용하지 않고 정렬하는 방법이 없음. Linked로 어떻게든 잇는다.
					//Ref 값을 밖에서 정의하게 하는 것도 조금 이상함.
					foreach (var value in current.OpenOrderTree) {
						QuizDungeon.Flyweight.OpenTimeSub current_open = value.Value;

						if (prev != null) {
							prev.Next = current_open;
						} else {
							first = current_open;
						}
						prev = current_open;
					}

					// The last open time points at the first open time in the chain, so the chain
					// loops back; a dungeon with no open times gets no links.
					if (prev != null) {
						prev.Next = first;
					}
				}
			}
		}

		public class Static : Facade<QuizDungeon.Flyweight> {
			private static QuizDungeon.Static instance = new QuizDungeon.Static();
			public static QuizDungeon.Static Instance {
				get { return instance; }
			}

			public Static() : base(new QuizDungeon.Extend()) {
			}
		}
	}
}
