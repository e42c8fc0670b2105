/*
 * Quest step for task 1 of TutorialAran07 in the next map of the same prologue, built on the
 * shared State lifecycle. Build resolves the task, the current and next worlds and a dummy, and
 * OnUpdate repeatedly looks for that dummy's agent to attach a quest effect once it appears.
 * Arrows on entry point the way, and all effects are deleted while a quest dialog is open. The
 * step ends on a passed task, or once the next task is complete and the player has left the
 * current map; OnExit also clears the fake suit items.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueAran.NMap03
{
	internal class N01_Quest : global::NGameProcess.NField.NFunction.NTutorial.State
	{
		private global::Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;

		private global::Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld;

		private global::Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld;

		/// <summary>
		/// Dummy whose field agent receives the quest effect; Build fails if it cannot be found.
		/// </summary>
		private global::Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;

		/// <summary>
		/// Keeps the quest effect from being created more than once; it is set only when an agent
		/// was found.
		/// </summary>
		private bool triggerEffect;

		public N01_Quest()
		{
		}

		/// <summary>
		/// Four lookups in order (task, current world, next world, dummy), each null ending Build
		/// with false.
		/// </summary>
		public override bool Build()
		{
			this.task = global::NGameProcess.NField.NFunction.NTutorial.Common.FindTask("TutorialAran07", 1);
			bool result;
			if (this.task == null)
			{
				result = false;
			}
			else
			{
				this.fromWorld = global::NGameProcess.NField.NFunction.NTutorial.Common.FindWorld("Rien_24DeadEndForest_0");
				if (this.fromWorld == null)
				{
					result = false;
				}
				else
				{
					this.toWorld = global::NGameProcess.NField.NFunction.NTutorial.Common.FindWorld("Rien_25ReadytoLeave2_0");
					if (this.toWorld == null)
					{
						result = false;
					}
					else
					{
						this.dummy = global::NGameProcess.NField.NFunction.NTutorial.Common.FindDummy("LostKid_01");
						result = (this.dummy != null);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Active in the current world while the task has started.
		/// </summary>
		public override bool IsActive()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckWorld(this.fromWorld))
			{
				result = false;
			}
			else if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestStart(this.task))
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// A completed next task is not enough alone; the player must also be outside fromWorld.
		/// </summary>
		public override bool IsComplete()
		{
			bool result;
			if (!global::NGameProcess.NField.NFunction.NTutorial.Common.CheckRaceType(global::NGameProcess.NField.NFunction.NTutorial.Common.Aran))
			{
				result = true;
			}
			else if (global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestPass(this.task))
			{
				result = true;
			}
			else if (global::NGameProcess.NField.NFunction.NTutorial.Common.CheckQuestComplete(this.task.NextTask) && !global::NGameProcess.NField.NFunction.NTutorial.Common.CheckWorld(this.fromWorld))
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public override void OnEntry()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeSuitItemAran();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSystemMessage();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideMainUI();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIStatus();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIController();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMainUIJump();
			// Three arrows with first arguments 900, 700 and 500 and the other two arguments
			// fixed.
			global::NGameProcess.NField.NFunction.NTutorial.Common.CreateArrow(900f, 400f, 90f);
			global::NGameProcess.NField.NFunction.NTutorial.Common.CreateArrow(700f, 400f, 90f);
			global::NGameProcess.NField.NFunction.NTutorial.Common.CreateArrow(500f, 400f, 90f);
		}

		public override void OnExit()
		{
			// Clears the fake suit items that every step here sets with FakeSuitItemAran, before
			// the arrows and notifications are removed.
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeSuitItemClear();
			global::NGameProcess.NField.NFunction.NTutorial.Common.DeleteAllArrow();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ClearNotify();
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowSystemMessage();
		}

		public override void OnUpdate()
		{
			global::NGameProcess.NField.NFunction.NTutorial.Common.FakeLevel(250);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowHpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowMpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowExpValue(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.ShowCombatObject(false);
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSelfQuestIcon();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideQuestDialogCloseButton();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideSystemMessage();
			global::NGameProcess.NField.NFunction.NTutorial.Common.HideAllWarp();
			global::NGameProcess.NField.NFunction.NTutorial.Common.UpdateArrowVisible(true);
			// Retried every update until GetAgent returns the dummy's agent, since the agent may
			// not exist yet when the step begins.
			if (!this.triggerEffect)
			{
				global::NGameObject.NObject.NField.Agent agent = global::NGameProcess.NField.NFunction.NTutorial.Common.GetAgent(this.dummy);
				if (agent != null)
				{
					this.triggerEffect = true;
					global::NGameProcess.NField.NFunction.NTutorial.Common.CreateQuestEffect2(agent.LogicAgent, false);
				}
			}
			global::NGameObject.NObject.Field field = global::NGameObject.NObject.Static.Instance.Field;
			// Runs every update, so while the quest dialog and its Control exist, any effect,
			// including the one on the dummy, is deleted again.
			if (field.QuestDialog != null && null != field.QuestDialog.Control)
			{
				global::NGameProcess.NField.NFunction.NTutorial.Common.DeleteAllEffect();
			}
		}

		public override void OnWait()
		{
		}

		public override void OnSelectNext(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectRefuse(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectAccept(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectComplete(global::ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSkipTutorial(global::Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}
	}
}
