using System;
using System.Collections.Generic;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;

namespace Logic.NTable.NFlyweight.NQuest {
	/// <summary>
	/// Quest steps. A row is one task; rows sharing Code and Index form one quest, ordered by
	/// SubIndex. The first row of a quest is the quest itself (its parent), and the quest-wide
	/// columns (Sort, Event, RecommendLevel, DisableGiveup) are read from it.
	/// </summary>
	public class Task {
		#region Flyweight
		[Flyweight("QuestTask")]
		public class Flyweight : AFlyweight {
			public Parent<Flyweight> Quest;
			public Text Sort;
			public Bool DisableGiveup;
			public Integer RecommendLevel;
			public TEvent Event;
			public TActive Active;
			public TCondition Condition;
			public Elements<PassiveElement> Passive;
			public Elements<PassiveElement> Process;
			public Elements<DropElement> Drop;
			public TNavigation Navigation;
			public TNavigation QuestField;
			/// <summary>
			/// Dummy codes split on '/'.
			/// </summary>
			public Text EventShowNpc;

			public class TEvent : SubFlyweight {
				public Swift.Infra.NFlyweight.DateTime StartTime;
				public Swift.Infra.NFlyweight.DateTime EndTime;
				public TEvent(string name, AFlyweight flyweight) : base(name, flyweight) {
					this.StartTime = new Swift.Infra.NFlyweight.DateTime("StartTime", this);
					this.EndTime = new Swift.Infra.NFlyweight.DateTime("EndTime", this);
				}
			}

			public class TActive : SubFlyweight {
				public StrategyRef Type;
				public Text DummyCode;
				public TActive(string name, AFlyweight flyweight) : base(name, flyweight) {
					this.Type = new StrategyRef("Type", this, Task.Static.Instance.ActiveRegister);
					this.DummyCode = new Text("DummyCode", this);
					this.DummyCode.SetDefault(string.Empty);
				}
			}

			/// <summary>
			/// Type lists the condition strategies to check, split on '/'.
			/// </summary>
			public class TCondition : SubFlyweight {
				public Text Type;
				public Integer MinLevel;
				public Integer MaxLevel;
				public Text World;
				public Text PreQuest;
				public Text IncompatibleQuest;
				public Text Race;
				public Text Class;
				public Text Job;
				public TCondition(string name, AFlyweight flyweight) : base(name, flyweight) {
					this.Type = new Text("Type", this);
					this.MinLevel = new Integer("MinLevel", this);
					this.MaxLevel = new Integer("MaxLevel", this);
					this.World = new Text("World", this);
					this.Type.SetDefault(string.Empty);
					this.MinLevel.SetDefault(0);
					this.MaxLevel.SetDefault(0);
					this.World.SetDefault(string.Empty);
					this.PreQuest = new Text("PreQuest", this);
					this.IncompatibleQuest = new Text("IncompatibleQuest", this);
					this.Race = new Text("Race", this);
					this.Class = new Text("Class", this);
					this.Job = new Text("Job", this);
					this.PreQuest.SetDefault(string.Empty);
					this.IncompatibleQuest.SetDefault(string.Empty);
					this.Race.SetDefault(string.Empty);
					this.Class.SetDefault(string.Empty);
					this.Job.SetDefault(string.Empty);
				}
			}

			/// <summary>
			/// A monster passive may name several dummies in Code, split on '/'.
			/// </summary>
			public class PassiveElement : AElement {
				public Text Sort;
				public Text Code;
				public Integer Count;
				public PassiveElement() {
					this.Sort = new Text("Sort", this);
					this.Code = new Text("Code", this);
					this.Count = new Integer("Count", this);
					this.Code.SetDefault(string.Empty);
					this.Count.SetDefault(0);
				}
			}

			/// <summary>
			/// The monsters that drop for this task, split on '/'.
			/// </summary>
			public class DropElement : AElement {
				public Text Dummy;
				public DropElement() {
					this.Dummy = new Text("Dummy", this);
				}
			}

			/// <summary>
			/// World codes split on '/'.
			/// </summary>
			public class TNavigation : SubFlyweight {
				public Text World;
				public TNavigation(string name, AFlyweight flyweight) : base(name, flyweight) {
					this.World = new Text("World", this);
				}
			}

			public Flyweight() {
				// Rows are keyed by Code, Index and SubIndex; the first row of a code is the parent.
				this.Quest = new Parent<Flyweight>("Code", "Index", "SubIndex", this);
				this.Sort = new Text("Sort", this);
				this.DisableGiveup = new Bool("DisableGiveup", this);
				this.RecommendLevel = new Integer("RecommendLevel", this);
				this.Event = new TEvent("Event", this);
				this.Active = new TActive("Active", this);
				this.Condition = new TCondition("Condition", this);
				this.Passive = new Elements<PassiveElement>("Passive", this);
				this.Process = new Elements<PassiveElement>("Process", this);
				this.Drop = new Elements<DropElement>("Drop", this);
				this.Navigation = new TNavigation("Navigation", this);
				this.QuestField = new TNavigation("QuestField", this);
				this.EventShowNpc = new Text("EventShowNpc", this);

				this.Sort.SetDefault("Normal");
				this.DisableGiveup.SetDefault(false);
				this.RecommendLevel.SetDefault(0);
				this.Event.SetNullable();
				this.Navigation.SetNullable();
				this.QuestField.SetNullable();
				this.EventShowNpc.SetDefault(string.Empty);
			}

			public AParent.CodeValue Code { get { return this.Quest.Code; } }
			public AParent.IndexValue Index { get { return this.Quest.Index; } }
			public AParent.IndexValue SubIndex { get { return this.Quest.SubIndex; } }
		}
		#endregion

		#region BinaryFlyweight
		/// <summary>
		/// Runtime form of one task. Table references are kept as codes and resolved on first use,
		/// so the order in which tables are read does not matter.
		/// </summary>
		public class BinaryFlyweight {
			public enum ESort { Normal, Epic, Event, Tutorial }
			public enum EPassive { Monster, Item, Tag }

			public object pair;
			public string QuestCode;
			public ushort QuestIndex;
			public ushort SubIndex;
			/// <summary>
			/// SubIndex of BeforeTask; 0 for the first task.
			/// </summary>
			public int BeforeSubIndex;
			public ESort Sort;
			public bool DisableGiveup;
			int recommendLevel;

			/// <summary>
			/// The quest (first row of the code); its TaskTree maps SubIndex to every task.
			/// </summary>
			public BinaryFlyweight Quest;
			public BinaryFlyweight RootTask;
			public BinaryFlyweight BeforeTask;
			public BinaryFlyweight NextTask;
			/// <summary>
			/// Set on the quest by the QuestReward table: the task whose completion pays out.
			/// </summary>
			public BinaryFlyweight RewardTask;
			public Dictionary<int, BinaryFlyweight> TaskTree = new Dictionary<int, BinaryFlyweight>();

			public TEvent Event = new TEvent();
			public TActive Active = new TActive();
			public TCondition Condition = new TCondition();
			public List<PassiveElement> Passive = new List<PassiveElement>();
			public List<PassiveElement> Process = new List<PassiveElement>();
			public List<DropElement> Drop = new List<DropElement>();
			public TNavigation Navigation = new TNavigation();
			public TQuestField QuestField = new TQuestField();
			public List<DummyElement> EventShowNpc = new List<DummyElement>();
			public TReward Reward = new TReward();

			/// <summary>
			/// Null when the row gives no recommended level.
			/// </summary>
			public NCharacter.Level.Flyweight RecommendLevel {
				get { return NCharacter.Level.Static.Instance.Container.SearchIndex(this.recommendLevel); }
			}

			public class TEvent {
				public bool Null;
				public System.DateTime StartTime;
				public System.DateTime EndTime;
			}

			public class TActive {
				public IStrategy Type;
				internal string dummyCode;
				NDummy.Dummy.BinaryFlyweight dummy;
				/// <summary>
				/// The NPC that hands out the task; null when the row names none.
				/// </summary>
				public NDummy.Dummy.BinaryFlyweight DummyCode {
					get {
						if (this.dummy == null && !string.IsNullOrEmpty(this.dummyCode))
							this.dummy = NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(this.dummyCode);
						return this.dummy;
					}
				}
			}

			/// <summary>
			/// PreQuest and IncompatibleQuest hold quest codes, Race, Class and Job the codes of
			/// those tables, as the row gives them; each is empty when the row sets none.
			/// </summary>
			public class TCondition {
				public List<IStrategy> StrategyList = new List<IStrategy>();
				public int MinLevel;
				public int MaxLevel;
				public string PreQuest;
				public string IncompatibleQuest;
				public string Race;
				public string Class;
				public string Job;
				internal string worldCode;
				NWorld.World.BinaryFlyweight world;
				public NWorld.World.BinaryFlyweight World {
					get {
						if (this.world == null && !string.IsNullOrEmpty(this.worldCode))
							this.world = NWorld.World.Static.Instance.BinaryContainer.SearchCode(this.worldCode);
						return this.world;
					}
				}
			}

			/// <summary>
			/// What a task counts (Passive) or hands over (Process). A monster element naming one
			/// dummy resolves to Flyweight; naming several, Flyweight stays null and FlyweightList
			/// holds them all. An item element resolves to Flyweight.
			/// </summary>
			public class PassiveElement {
				public EPassive eSort;
				public int Count;
				internal string code;
				object flyweight;
				List<object> flyweightList;

				public object Flyweight { get { Resolve(); return this.flyweight; } }
				public List<object> FlyweightList { get { Resolve(); return this.flyweightList; } }

				void Resolve() {
					if (this.flyweightList != null)
						return;
					this.flyweightList = new List<object>();
					foreach (var token in this.code.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries)) {
						object found = null;
						if (this.eSort == EPassive.Monster)
							found = NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(token);
						else if (this.eSort == EPassive.Item)
							found = NItem.Item.Static.Instance.BinaryContainer.SearchCode(token);
						if (found != null)
							this.flyweightList.Add(found);
					}
					if (this.flyweightList.Count == 1)
						this.flyweight = this.flyweightList[0];
				}
			}

			public class DummyElement {
				internal string code;
				NDummy.Dummy.BinaryFlyweight dummy;
				public NDummy.Dummy.BinaryFlyweight Code {
					get {
						if (this.dummy == null)
							this.dummy = NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(this.code);
						return this.dummy;
					}
				}
			}

			public class DropElement {
				public class DummyElement : BinaryFlyweight.DummyElement { }
				public List<DummyElement> Dummy = new List<DummyElement>();
			}

			public class TNavigation {
				public bool Null;
				internal string worldCode;
				List<NWorld.World.BinaryFlyweight> worldList;
				/// <summary>
				/// Every world named, in order.
				/// </summary>
				public List<NWorld.World.BinaryFlyweight> World {
					get {
						if (this.worldList == null) {
							this.worldList = new List<NWorld.World.BinaryFlyweight>();
							foreach (var token in (this.worldCode ?? string.Empty).Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries)) {
								var world = NWorld.World.Static.Instance.BinaryContainer.SearchCode(token);
								if (world != null)
									this.worldList.Add(world);
							}
						}
						return this.worldList;
					}
				}
			}

			public class TQuestField {
				public bool Null;
				internal string worldCode;
				NWorld.World.BinaryFlyweight world;
				public NWorld.World.BinaryFlyweight World {
					get {
						if (this.world == null && !string.IsNullOrEmpty(this.worldCode))
							this.world = NWorld.World.Static.Instance.BinaryContainer.SearchCode(this.worldCode);
						return this.world;
					}
				}
			}

			/// <summary>
			/// Filled by the QuestReward table: the common reward and the rewards per class.
			/// </summary>
			public class TReward {
				public bool IsEnable;
				public Reward.Flyweight CommonFlyweight;
				public Dictionary<NCharacter.Class.BinaryFlyweight, Reward.Flyweight> ClassTree = new Dictionary<NCharacter.Class.BinaryFlyweight, Reward.Flyweight>();
			}

			static void WriteElements(Elements<Flyweight.PassiveElement> elements, AWriter writer) {
				writer.Write(elements.Count);
				foreach (Flyweight.PassiveElement element in elements) {
					writer.Write((int)(EPassive)Enum.Parse(typeof(EPassive), element.Sort.Value));
					writer.Write(element.Code.Value);
					writer.Write(element.Count.Value);
				}
			}

			static void ReadElements(List<PassiveElement> list, AReader reader) {
				int count;
				reader.Read(out count);
				for (int i = 0; i < count; i++) {
					var element = new PassiveElement();
					int sort;
					reader.Read(out sort);
					reader.Read(out element.code);
					reader.Read(out element.Count);
					element.eSort = (EPassive)sort;
					list.Add(element);
				}
			}

			static void ReadDummyList<TElement>(List<TElement> list, string codes) where TElement : DummyElement, new() {
				foreach (var token in codes.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
					list.Add(new TElement() { code = token });
			}

			/// <summary>
			/// Writes one row; Deserialize reads the fields back in the same order.
			/// </summary>
			public static void Serialize(Flyweight flyweight, AWriter writer) {
				writer.Write(flyweight.Code.Value);
				writer.Write(flyweight.Index.Value);
				writer.Write(flyweight.SubIndex.Value);
				writer.Write((int)(ESort)Enum.Parse(typeof(ESort), flyweight.Sort.Value));
				writer.Write(flyweight.DisableGiveup.Value);
				writer.Write(flyweight.RecommendLevel.Value);

				writer.Write(flyweight.Event.Null);
				if (!flyweight.Event.Null) {
					writer.Write(flyweight.Event.StartTime.Value);
					writer.Write(flyweight.Event.EndTime.Value);
				}

				writer.Write(flyweight.Active.Type.Text);
				writer.Write(flyweight.Active.DummyCode.Value);

				writer.Write(flyweight.Condition.Type.Value);
				writer.Write(flyweight.Condition.MinLevel.Value);
				writer.Write(flyweight.Condition.MaxLevel.Value);
				writer.Write(flyweight.Condition.World.Value);
				writer.Write(flyweight.Condition.PreQuest.Value);
				writer.Write(flyweight.Condition.IncompatibleQuest.Value);
				writer.Write(flyweight.Condition.Race.Value);
				writer.Write(flyweight.Condition.Class.Value);
				writer.Write(flyweight.Condition.Job.Value);

				WriteElements(flyweight.Passive, writer);
				WriteElements(flyweight.Process, writer);

				writer.Write(flyweight.Drop.Count);
				foreach (Flyweight.DropElement drop in flyweight.Drop)
					writer.Write(drop.Dummy.Value);

				writer.Write(flyweight.Navigation.Null);
				writer.Write(flyweight.Navigation.Null ? string.Empty : flyweight.Navigation.World.Value);
				writer.Write(flyweight.QuestField.Null);
				writer.Write(flyweight.QuestField.Null ? string.Empty : flyweight.QuestField.World.Value);
				writer.Write(flyweight.EventShowNpc.Value);
			}

			/// <summary>
			/// Returns null at the end of the stream.
			/// </summary>
			public static BinaryFlyweight Deserialize(AReader reader) {
				var flyweight = new BinaryFlyweight();
				if (reader.Read(out flyweight.QuestCode) == false)
					return null;
				reader.Read(out flyweight.QuestIndex);
				reader.Read(out flyweight.SubIndex);
				int sort;
				reader.Read(out sort);
				flyweight.Sort = (ESort)sort;
				reader.Read(out flyweight.DisableGiveup);
				reader.Read(out flyweight.recommendLevel);

				reader.Read(out flyweight.Event.Null);
				if (!flyweight.Event.Null) {
					reader.Read(out flyweight.Event.StartTime);
					reader.Read(out flyweight.Event.EndTime);
				}

				string text;
				reader.Read(out text);
				flyweight.Active.Type = Static.Instance.ActiveRegister.Search(text);
				reader.Read(out flyweight.Active.dummyCode);

				reader.Read(out text);
				foreach (var token in text.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
					flyweight.Condition.StrategyList.Add(Static.Instance.ConditionRegister.Search(token));
				reader.Read(out flyweight.Condition.MinLevel);
				reader.Read(out flyweight.Condition.MaxLevel);
				reader.Read(out flyweight.Condition.worldCode);
				reader.Read(out flyweight.Condition.PreQuest);
				reader.Read(out flyweight.Condition.IncompatibleQuest);
				reader.Read(out flyweight.Condition.Race);
				reader.Read(out flyweight.Condition.Class);
				reader.Read(out flyweight.Condition.Job);

				ReadElements(flyweight.Passive, reader);
				ReadElements(flyweight.Process, reader);

				int dropCount;
				reader.Read(out dropCount);
				for (int i = 0; i < dropCount; i++) {
					var drop = new DropElement();
					reader.Read(out text);
					ReadDummyList(drop.Dummy, text);
					flyweight.Drop.Add(drop);
				}

				reader.Read(out flyweight.Navigation.Null);
				reader.Read(out flyweight.Navigation.worldCode);
				reader.Read(out flyweight.QuestField.Null);
				reader.Read(out flyweight.QuestField.worldCode);
				reader.Read(out text);
				ReadDummyList(flyweight.EventShowNpc, text);
				return flyweight;
			}
		}
		#endregion

		#region Extend
		class Extend : IExtend {
			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row) { }

			public void OnAfterLink() { }

			/// <summary>
			/// Sort and the passive sorts must name enum members, or the row cannot be exported.
			/// </summary>
			public void OnAfterValidate() {
				foreach (AFlyweight element in Static.Instance.Container) {
					var flyweight = element as Flyweight;
					if (!Enum.IsDefined(typeof(BinaryFlyweight.ESort), flyweight.Sort.Value))
						Swift.Infra.NSheet.Static.Error.ValidateFail("QuestTask Wrong Sort " + flyweight.Code.Value);
					foreach (var elements in new[] { flyweight.Passive, flyweight.Process })
						foreach (Flyweight.PassiveElement passive in elements)
							if (!Enum.IsDefined(typeof(BinaryFlyweight.EPassive), passive.Sort.Value))
								Swift.Infra.NSheet.Static.Error.ValidateFail("QuestTask Wrong Passive Sort " + flyweight.Code.Value);
				}
			}
		}
		#endregion

		#region Serializer
		public class Serializer : ISerializer {
			/// <summary>
			/// Writes the tasks each quest took in; a row the sheet loader refused (a repeated
			/// SubIndex, or a code and index naming two quests) is not written.
			/// </summary>
			public void Serialize(AWriter writer) {
				foreach (AFlyweight quest in (Container<Flyweight>)Static.Instance.Container.Parent)
					foreach (AFlyweight task in quest.IndexChildTree.Values)
						BinaryFlyweight.Serialize(task as Flyweight, writer);
			}

			/// <summary>
			/// The first task read for a code becomes the quest and is indexed by code and by
			/// quest index; every task, the quest too, goes into the quest's TaskTree.
			/// </summary>
			public void Deserialize(AReader reader) {
				for (var flyweight = BinaryFlyweight.Deserialize(reader); flyweight != null; flyweight = BinaryFlyweight.Deserialize(reader)) {
					var quest = Static.Instance.BinaryParentContainer.SearchCode(flyweight.QuestCode);
					if (quest == null) {
						quest = flyweight;
						Static.Instance.BinaryParentContainer.Insert(flyweight.QuestCode, flyweight);
						Static.Instance.BinaryParentContainer.Insert((int)flyweight.QuestIndex, flyweight);
					}
					flyweight.Quest = quest;
					quest.TaskTree.Add(flyweight.SubIndex, flyweight);
				}
			}

			/// <summary>
			/// Chains each quest's tasks in SubIndex order, e.g. sub indexes 0, 1, 3 give
			/// 0 -> 1 -> 3 with 0 as the root.
			/// </summary>
			public void Link() {
				foreach (BinaryFlyweight quest in Static.Instance.BinaryParentContainer) {
					var keys = new List<int>(quest.TaskTree.Keys);
					keys.Sort();
					BinaryFlyweight before = null;
					foreach (int key in keys) {
						var task = quest.TaskTree[key];
						task.RootTask = quest.TaskTree[keys[0]];
						task.BeforeTask = before;
						task.BeforeSubIndex = (before == null) ? 0 : before.SubIndex;
						if (before != null)
							before.NextTask = task;
						before = task;
						// The NPC that gives or takes a task lists it (Quest.SelectNpcQuestList).
						if (task.Active.DummyCode != null)
							task.Active.DummyCode.Npc.QuestActiveList.Add(task);
					}
				}
			}

			public void Validate() {
				Reward.Flyweight.OnAfterBinaryValidate();
			}
		}
		#endregion

		#region Static
		public class Static : Facade<Flyweight> {
			static Static instance = new Static();
			public static Static Instance { get { return instance; } }

			public Register ActiveRegister = new Register();
			public Register ConditionRegister = new Register();
			/// <summary>
			/// The quests only (first task of each code), by code and by quest index.
			/// </summary>
			public BinaryContainer<BinaryFlyweight> BinaryParentContainer { get; private set; }

			public Static() : base(new Extend()) {
				this.ActiveRegister.Regist("Talk");
				this.ActiveRegister.Regist("Remote");
				this.ActiveRegister.Regist("Self");
				this.ActiveRegister.Regist("AutoSelf");
				this.ActiveRegister.Regist("AutoTalk");
				this.ConditionRegister.Regist("Level");
				this.ConditionRegister.Regist("PreQuest");
				this.ConditionRegister.Regist("IncompatibleQuest");
				this.ConditionRegister.Regist("World");
				this.ConditionRegister.Regist("Race");
				this.ConditionRegister.Regist("Class");
				this.ConditionRegister.Regist("Job");
				this.BinaryParentContainer = new BinaryContainer<BinaryFlyweight>();
				this.SetSerializer(new Serializer());
			}
		}
		#endregion
	}
}
