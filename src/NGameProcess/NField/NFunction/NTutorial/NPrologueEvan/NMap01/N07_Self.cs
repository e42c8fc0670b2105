/*
 * Locks input and starts a self-talk. The step activates in the front yard once TutorialEvan03
 * step 3 is complete. It ends when the player is not an Evan, the task is passed, or its next task
 * is complete. OnUpdate strips the HUD and system message on every update and hides warps. OnExit
 * unlocks input and shows system messages again.
 */
using System.Collections;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NStatic;
using Logic.NTable.NFlyweight.NWorld;
using Page = ClientLogic.Table.NXml.Quest.Task.Page;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap01
{
	internal class N07_Self : State
	{
		private Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Dummy.BinaryFlyweight npcUtah;

		public override bool Build()
		{
			task = Common.FindTask("TutorialEvan03", 3);
			if (task == null)
			{
				return false;
			}
			world = Common.FindWorld("Farmstreet_21FrontYard_0");
			if (world == null)
			{
				return false;
			}
			npcUtah = Common.FindDummy("Tuto_Utah_01");
			if (npcUtah == null)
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
			if (!Common.CheckQuestComplete(task))
			{
				return false;
			}
			return true;
		}

		public override bool IsComplete()
		{
			if (!Common.CheckRaceType(Common.Evan))
			{
				return true;
			}
			if (Common.CheckQuestPass(task))
			{
				return true;
			}
			// Completion depends on the following task, not this one, which is already complete
			// when the step activates.
			if (Common.CheckQuestComplete(task.NextTask))
			{
				return true;
			}
			return false;
		}

		public override void OnEntry()
		{
			// The main UI is hidden before input is locked and the talk begins; nothing here shows
			// it again on exit.
			Common.HideMainUI();
			Common.LockInput();
			Common.StartCoroutine(SelfTalk());
		}

		public override void OnExit()
		{
			Common.UnlockInput();
			Common.ShowSystemMessage();
		}

		public override void OnUpdate()
		{
			Common.ShowHpValue(false);
			Common.ShowMpValue(false);
			Common.ShowExpValue(false);
			Common.ShowCombatObject(false);
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideSystemMessage();
			Common.HideAllWarp();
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

		public override void OnSkipTutorial(TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}

		/// <summary>
		/// Calls TalkSelf(true) once and ends without waiting, so input stays locked until OnExit.
		/// </summary>
		private IEnumerator SelfTalk()
		{
			Common.TalkSelf(true);
			yield break;
		}
	}
}
