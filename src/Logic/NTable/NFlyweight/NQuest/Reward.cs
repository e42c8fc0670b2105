/*
 * Describes quest reward rows and, after binary validation, attaches each row to a sub-task of its
 * parent quest. Each row finds its task through the parent quest's task tree by its sub-index. A
 * row without a class becomes that task's common reward; a row with a class goes into the task's
 * per-class table. The parent quest and the class are looked up lazily.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;

namespace Logic.NTable.NFlyweight.NQuest {
	public class Reward {
		#region Flyweight
		[Flyweight("QuestReward")]
		public class Flyweight : AFlyweight {
			ParentCodeRef<Task.Flyweight> ToolkitQuestCode;
			Task.BinaryFlyweight questCode = null;
			public Integer SubIndex;
			public CodeRef<NCharacter.Class.Flyweight> SheetClass;
			NCharacter.Class.BinaryFlyweight _class = null;
			public NSubFlyweight.Reward.Flyweight Reward;

			public Flyweight() {
				this.ToolkitQuestCode = new ParentCodeRef<Task.Flyweight>("QuestCode", this);
				this.SubIndex = new Integer("SubIndex", this);
				this.SheetClass = new CodeRef<NCharacter.Class.Flyweight>("Class", this);
				this.Reward = new NSubFlyweight.Reward.Flyweight("Reward", this);
				// Class may be left empty, and such a row is treated as the task's common reward.
				this.SheetClass.SetNullable();
			}

			public Task.BinaryFlyweight QuestCode {
				get {
					// The result is cached only when found, so a null result is searched again on
					// the next read.
					if (this.questCode == null)
						this.questCode = Task.Static.Instance.BinaryParentContainer.SearchCode(ToolkitQuestCode.Value);

					return this.questCode;
				}
			}

			public NCharacter.Class.BinaryFlyweight Class {
				get {
					if (this._class == null)
						this._class = NCharacter.Class.Static.Instance.BinaryContainer.SearchCode(SheetClass.Value);

					return this._class;
				}
			}

			public static void OnAfterBinaryValidate() {

				foreach (AFlyweight flyweight in Static.Instance.Container) {
					Flyweight task = flyweight as Flyweight;
					Task.BinaryFlyweight quest = null;
					// The sub-index is cast to UInt16 as the tree key, and quest stays null when
					// no task matches.
					task.QuestCode.TaskTree.TryGetValue((UInt16)task.SubIndex.Value, out quest);

					if (quest == null) {
						Swift.Infra.NSheet.Static.Error.LinkFail("QuestReward.SubIndex", "QuestReward", Convert.ToString(task.SubIndex.Value));
						continue;
					}

					task.QuestCode.RewardTask = quest;
					quest.Reward.IsEnable = true;

					// Each task keeps at most one common reward: a second classless row is
					// reported and the first one is kept.
					if (task.Class == null) {
						if (quest.Reward.CommonFlyweight != null)
							Swift.Infra.NSheet.Static.Error.ValidateFail("QuestReward Wrong Common Reward" + quest.Quest.QuestCode);
						else
							quest.Reward.CommonFlyweight = task;

						continue;
					}

					// Each class likewise gets one reward per task, and a duplicate row is
					// reported and skipped.
					bool isExist = quest.Reward.ClassTree.ContainsKey(task.Class);
					if (isExist) {
						Swift.Infra.NSheet.Static.Error.ValidateFail("QuestReward Wrong Class Reward" + quest.Quest.QuestCode + task.Class.Code);
						continue;
					}

					quest.Reward.ClassTree.Add(task.Class, task);
				}
			}
		}
		#endregion

		#region Extend
		class Extend : IExtend {

			public Extend() {

			}

			public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row) { }

			public void OnAfterLink() { }

			public void OnAfterValidate() { }
		}
		#endregion

		#region Static
		public class Static : Facade<Flyweight> {
			/// <summary>
			/// The single instance is created eagerly, with the empty Extend hooks.
			/// </summary>
			static Static instance = new Static();
			public static Static Instance { get { return instance; } }

			public Static() : base(new Extend()) { }
		}
		#endregion
	}
}
