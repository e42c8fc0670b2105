/*
 * Runs a short self-talk with input locked on the front yard map once task 2 of TutorialEvan09 is
 * complete. OnEntry hides the UI, locks input and starts SelfTalk, which calls TalkSelf after 0.5
 * seconds. OnUpdate keeps the UI hidden and hides the FirstMir dummy. Completing the dialog starts
 * ExitFx, and OnExit unlocks input. The state ends once no reward popup is open and either this
 * task or task 1 of TutorialEvan10 is passed.
 */
using System.Collections;
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NQuest;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap03
{
	internal class N08_SkipReward : State
	{
		private Task.BinaryFlyweight task;
		private Task.BinaryFlyweight finishTask;
		
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		
		/// <summary>
		/// Looked up on the first OnUpdate rather than in Build. The flag below makes this a
		/// one-time lookup, so a missing dummy stays null and is simply never hidden.
		/// </summary>
		private Dummy.BinaryFlyweight FirstMir = null;
		private bool checkFirstMirFind = false;
		
		public override bool Build()
		{
			this.task = Common.FindTask("TutorialEvan09", 2);
			if (null == this.task)
			{
				return false;
			}
			
			this.finishTask = Common.FindTask("TutorialEvan10", 1);
			if (null == this.finishTask)
			{
				return false;
			}
			
			this.world = Common.FindWorld("Farmstreet_21FrontYard_0");
			if (null == this.world)
			{
				return false;
			}
			return true;
		}
		
		public override bool IsActive()
		{
			if (false == Common.CheckWorld(this.world))
			{
				return false;
			}
			
			if (false == Common.CheckQuestComplete(this.task))
			{
				return false;
			}
			
			return true;
		}
		
		public override bool IsComplete()
		{
			if (false == Common.CheckRaceType(Common.Evan))
			{
				return true;
			}
			
			// Checked before the pass checks, so an open quest reward popup keeps the state from
			// completing even after the task is passed.
			if (true == Common.CheckActiveQuestRewardPopup())
			{
				return false;
			}
			
			if (true == Common.CheckQuestPass(this.task))
			{
				return true;
			}
			
			if (true == Common.CheckQuestPass(this.finishTask))
			{
				return true;
			}
			
			return false;
		}
		
		public override void OnEntry()
		{
			Common.HideSystemMessage();
			Common.HideMainUI();
			Common.LockInput();
			Common.StartCoroutine(this.SelfTalk());
		}
		
		public override void OnExit()
		{
			Common.UnlockInput();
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
			
			// Runs once, whether or not the lookup finds the dummy.
			if (false == checkFirstMirFind)
			{
				FirstMir = Common.FindDummy("FirstMir");
				checkFirstMirFind = true;
			}
			
			if (FirstMir != null)
			{
				Common.HideAgent(FirstMir);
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
			Common.StartCoroutine(this.ExitFx());
		}
		
		public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}
		
		public override void OnContactNPC()
		{
		}
		
		private IEnumerator SelfTalk()
		{
			yield return new WaitForSeconds(0.5f);
			Common.TalkSelf();
		}
		
		/// <summary>
		/// Takes the letterbox down the same way as the other self-talk steps, but with a 1 second
		/// wait.
		/// </summary>
		private IEnumerator ExitFx()
		{
			Common.HideLetterBox();
			yield return new WaitForSeconds(1f);
			Common.DisableLetterBox();
		}
	}
}
