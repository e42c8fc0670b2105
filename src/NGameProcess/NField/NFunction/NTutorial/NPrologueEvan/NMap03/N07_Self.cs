/*
 * Plays a self-talk for an Evan character on the forest map once task 3 of TutorialEvan08 is
 * complete. OnEntry hides the main UI and starts SelfTalk, which shows the letterbox, waits 1.5
 * seconds and calls TalkSelf. OnUpdate keeps the gauges, warps, system message and both dummies
 * hidden on every frame. Completing the dialog starts ExitFx to take the letterbox down, and
 * OnExit brings the system message back.
 */
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NQuest;
using System.Collections;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap03
{
	internal class N07_Self : State
	{
		private Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		
		private Dummy.BinaryFlyweight dummyEgg = null;
		private Dummy.BinaryFlyweight dummyMir = null;
		
		public override bool Build()
		{
			this.task = Common.FindTask("TutorialEvan08", 3);
			if (null == this.task)
			{
				return false;
			}
			
			this.world = Common.FindWorld("Farmstreet_23LostForest_0");
			if (null == this.world)
			{
				return false;
			}
			
			this.dummyEgg = Common.FindDummy("Tuto_DragonEgg_01");
			if (this.dummyEgg == null)
			{
				return false;
			}
			
			this.dummyMir = Common.FindDummy("Tuto_Mir_01");
			if (this.dummyMir == null)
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
		
		/// <summary>
		/// Ends for a non-Evan race, for a passed task, or once the next task is complete; unlike
		/// the skill step, no UI state is checked here.
		/// </summary>
		public override bool IsComplete()
		{
			if (false == Common.CheckRaceType(Common.Evan))
			{
				return true;
			}
			
			if (true == Common.CheckQuestPass(this.task))
			{
				return true;
			}
			
			if (true == Common.CheckQuestComplete(this.task.NextTask))
			{
				return true;
			}
			
			return false;
		}
		
		public override void OnEntry()
		{
			Common.HideMainUI();
			Common.StartCoroutine(this.SelfTalk());
		}
		
		public override void OnExit()
		{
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
			// This is repeated on every frame and is undone only by ShowSystemMessage in OnExit.
			Common.HideSystemMessage();
			Common.HideAllWarp();
			Common.HideAgent(this.dummyMir);
			Common.HideAgent(this.dummyEgg);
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
			Common.ShowLetterBox();
			yield return new WaitForSeconds(1.5f);
			Common.TalkSelf();
		}
		
		/// <summary>
		/// HideLetterBox runs first, and DisableLetterBox runs only after a 1.5 second wait.
		/// </summary>
		private IEnumerator ExitFx()
		{
			Common.HideLetterBox();
			yield return new WaitForSeconds(1.5f);
			Common.DisableLetterBox();
		}
	}
}
