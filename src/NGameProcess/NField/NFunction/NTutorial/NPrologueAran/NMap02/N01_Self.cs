/*
 * Plays an introductory self-talk when step 1 of TutorialAran02 has started in
 * Rien_22ReadytoLeave1_0. OnEntry locks input and starts SelfTalk, which waits one second, shows
 * the letterbox, waits another second and calls TalkSelf. OnSelectAccept, for any page, starts
 * ExitFx to hide the letterbox and then disable it. OnExit unlocks input. The step ends for
 * non-Aran characters, when the task passes, or when the next task is complete.
 */
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueAran.NMap02
{
	internal class N01_Self : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;

		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		public override bool Build()
		{
			task = Common.FindTask("TutorialAran02", 1);
			if (task == null)
			{
				return false;
			}
			world = Common.FindWorld("Rien_22ReadytoLeave1_0");
			if (world == null)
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
			Common.HideMainUI();
			// No method in this class unlocks input before OnExit.
			Common.LockInput();
			Common.StartCoroutine(SelfTalk());
		}

		public override void OnExit()
		{
			Common.UnlockInput();
			Common.SetBackground(false);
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
			Common.StartCoroutine(ExitFx());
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

		private System.Collections.IEnumerator SelfTalk()
		{
			// TalkSelf comes two seconds after entry: one second before the letterbox appears and
			// one second after.
			yield return new WaitForSeconds(1);
			Common.ShowLetterBox();
			yield return new WaitForSeconds(1);
			Common.TalkSelf();
			yield break;
		}

		private System.Collections.IEnumerator ExitFx()
		{
			// The letterbox is hidden first and disabled one second later.
			Common.HideLetterBox();
			yield return new WaitForSeconds(1);
			Common.DisableLetterBox();
			yield break;
		}
	}
}
