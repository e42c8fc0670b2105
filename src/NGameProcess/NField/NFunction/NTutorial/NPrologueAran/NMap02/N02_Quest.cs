/*
 * Points the player toward the AthenaPierce_01 dummy while step 1 of TutorialAran03 has started in
 * Rien_22ReadytoLeave1_0. OnEntry places three arrows at Y 400, from X 1200 to 1600 in steps of
 * 200. OnUpdate retries GetAgent on each frame until the dummy's agent exists, then creates a
 * quest effect on it once. While a quest dialog control exists, DeleteAllEffect runs on every
 * frame. The step ends for non-Aran characters, when the task passes, or when its next task is
 * complete.
 */
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueAran.NMap02
{
	internal class N02_Quest : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;

		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;

		/// <summary>
		/// Set once the agent is found, so CreateQuestEffect2 runs a single time.
		/// </summary>
		private bool triggerEffect;

		public override bool Build()
		{
			task = Common.FindTask("TutorialAran03", 1);
			if (task == null)
			{
				return false;
			}
			world = Common.FindWorld("Rien_22ReadytoLeave1_0");
			if (world == null)
			{
				return false;
			}
			dummy = Common.FindDummy("AthenaPierce_01");
			if (dummy == null)
			{
				return false;
			}
			return true;
		}

		public override bool IsActive()
		{
			if (!Common.CheckWorld(world))
			{
				return false;
			}
			if (!Common.CheckQuestStart(task))
			{
				return false;
			}
			return true;
		}

		public override bool IsComplete()
		{
			if (!Common.CheckRaceType(Common.Aran))
			{
				return true;
			}
			if (Common.CheckQuestPass(task))
			{
				return true;
			}
			if (Common.CheckQuestComplete(task.NextTask))
			{
				return true;
			}
			return false;
		}

		public override void OnEntry()
		{
			Common.FakeSuitItemAran();
			Common.HideSystemMessage();
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIController();
			Common.ShowMainUIJump();
			Common.CreateArrow(1200, 400, 270);
			Common.CreateArrow(1400, 400, 270);
			Common.CreateArrow(1600, 400, 270);
		}

		public override void OnExit()
		{
			// Removes the three arrows placed in OnEntry and any notice.
			Common.DeleteAllArrow();
			Common.ClearNotify();
			Common.ShowSystemMessage();
		}

		public override void OnUpdate()
		{
			Common.FakeLevel(250);
			Common.ShowHpValue(false);
			Common.ShowMpValue(false);
			Common.ShowExpValue(false);
			Common.ShowCombatObject(false);
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideSystemMessage();
			Common.HideAllWarp();

			Common.UpdateArrowVisible(true);

			if (!triggerEffect)
			{
				// GetAgent can return null while the dummy's agent is not yet present, so this
				// lookup repeats on each update until it succeeds.
				NGameObject.NObject.NField.Agent agent = Common.GetAgent(dummy);
				if (agent != null)
				{
					triggerEffect = true;
					Common.CreateQuestEffect2(agent.LogicAgent);
				}
			}
			Field field = NGameObject.NObject.Static.Instance.Field;
			// triggerEffect is never reset, so what DeleteAllEffect clears while the dialog is
			// open is not recreated by this method after the dialog closes.
			if (field.QuestDialog != null && null != field.QuestDialog.Control)
			{
				Common.DeleteAllEffect();
			}
		}

		public override void OnWait()
		{
		}

		public override void OnSelectNext(Page page)
		{
		}

		public override void OnSelectRefuse(Page page)
		{
		}

		public override void OnSelectAccept(Page page)
		{
		}

		public override void OnSelectComplete(Page page)
		{
		}

		public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}
	}
}
