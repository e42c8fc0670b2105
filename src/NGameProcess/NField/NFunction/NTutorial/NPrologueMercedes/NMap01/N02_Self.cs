/*
 * A second Mercedes self-talk on the black road. It is active on that map once task 2 of
 * TutorialMercedes01 is complete. OnEntry locks input and starts SelfTalk, which shows the
 * letterbox, waits 1 second and calls TalkSelf. Completing the dialog starts ExitFx, which hides
 * the letterbox and disables it a second later. OnExit unlocks input, turns the background off and
 * brings the system message back.
 */
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using Logic.NTable.NFlyweight.NQuest;
using System.Collections;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueMercedes.NMap01
{
	internal class N02_Self : State
	{
		private Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		
		private bool skipPending;
		
		public override bool Build()
		{
			this.task = Common.FindTask("TutorialMercedes01", 2);
			if (null == this.task)
			{
				return false;
			}

			this.world = Common.FindWorld("Fairyforest_00blackroad_0");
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
		
		/// <summary>
		/// Ends for a non-Mercedes race, for a passed task, or once the next task is complete.
		/// </summary>
		public override bool IsComplete()
		{
			if (false == Common.CheckRaceType(Common.Mercedes))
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
			Common.LockInput();
			Common.StartCoroutine(this.SelfTalk());
		}
		
		public override void OnExit()
		{
			Common.UnlockInput();
			Common.SetBackground(false);
			Common.ShowSystemMessage();
		}
		
		public override void OnUpdate()
		{
			// The faked level and hidden gauges are applied again on every frame while this state
			// updates.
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
			yield return new WaitForSeconds(1f);
			Common.TalkSelf();
		}
		
		private IEnumerator ExitFx()
		{
			Common.HideLetterBox();
			yield return new WaitForSeconds(1f);
			Common.DisableLetterBox();
		}
	}
}
