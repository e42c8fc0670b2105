/*
 * Runs a self-talk for a Mercedes character on arrival at the frozen flowery forest. OnEntry hides
 * the main UI, locks input and starts SelfTalk, which calls TalkSelf at once and ends. OnUpdate
 * keeps level 250 faked and the gauges and warps hidden. OnExit unlocks input, turns the
 * background off and brings the system message back.
 */
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NWorld;
using System.Collections;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueMercedes.NMap02
{
	internal class N01_Self : State
	{
		private Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = null;
		private Place.Flyweight place = null;

		public override bool Build()
		{
			this.task = Common.FindTask("TutorialMercedes03", 1);
			if (null == this.task)
			{
				return false;
			}

			this.world = Common.FindWorld("Fairyforest_01FrozenFloweryForest_0");
			if (null == this.world)
			{
				return false;
			}
			
			this.place = Common.FindPlace("Fairyforest_01FrozenFloweryForest_0_Start1");
			if (null == this.place)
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
			
			if (true == Common.CheckQuestStart(this.task))
			{
				return true;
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
			// These are applied again on every frame for as long as this state updates.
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
		}
		
		public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}
		
		public override void OnContactNPC()
		{
		}
		
		/// <summary>
		/// Unlike the other self-talk steps, there is no letterbox and no delay: TalkSelf runs on
		/// the coroutine's first step and yield break ends it.
		/// </summary>
		private IEnumerator SelfTalk()
		{
			Common.TalkSelf();
			yield break;
		}
	}
}
