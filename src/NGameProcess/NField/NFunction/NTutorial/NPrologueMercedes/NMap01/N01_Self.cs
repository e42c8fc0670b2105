/*
 * Opens the Mercedes prologue with a self-talk on the black road map and lets the player refuse
 * the dialog to skip the prologue. OnEntry locks input and starts SelfTalk, which shows the
 * letterbox and calls TalkSelf after 1 second. OnUpdate fakes level 250 and hides the gauges on
 * every frame. Refusing this task sends a skip request and sets skipPending. That flag holds
 * IsComplete at false until OnSkipTutorial clears it.
 */
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NWorld;
using System.Collections;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueMercedes.NMap01
{
	internal class N01_Self : State
	{
		private Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = null;
		private Place.Flyweight place = null;
		private Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight skip;
		/// <summary>
		/// True from the moment a refusal sends the skip request until OnSkipTutorial answers it.
		/// </summary>
		private bool skipPending;
		
		public override bool Build()
		{
			this.task = Common.FindTask("TutorialMercedes01", 1);
			if (null == this.task)
			{
				return false;
			}
			
			this.world = Common.FindWorld("Fairyforest_00blackroad_0");
			if (null == this.world)
			{
				return false;
			}
			
			this.place = Common.FindPlace("Fairyforest_00blackroad_0_Start1");
			if (null == this.place)
			{
				return false;
			}
			
			skip = Common.FindSkip("Skip_PrologueMercedes");
			if (skip == null)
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
			
			if (false == Common.CheckQuestStart(this.task))
			{
				return false;
			}
			
			return true;
		}
		
		public override bool IsComplete()
		{
			if (false == Common.CheckRaceType(Common.Mercedes))
			{
				return true;
			}
			
			// The race check comes before this one, so a non-Mercedes character completes even
			// while a skip is pending.
			if (skipPending)
			{
				return false;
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
			// Only a refusal on this exact quest and sub-index, with a channel entity present,
			// sends the skip; any other page returns with nothing changed.
			if (task.Quest.QuestIndex != page.Task.QuestIndex)
				return; 
			if (task.SubIndex != page.Task.SubIndex)
				return;
			if (Logic.Static.Entity.Channel == null)
				return; 
			skipPending = true;
			Common.QA_TutorialSkip(skip.Index.Value);
		}
		
		public override void OnSelectAccept(Page page)
		{
		}
		
		public override void OnSelectComplete(Page page)
		{
		}
		
		public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
			// Asserts that the answer belongs to the skip entry found in Build before clearing the
			// pending flag.
			Swift.Infra.Trace.Assert(object.ReferenceEquals(this.skip, flyweight));
			skipPending = false;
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
	}
}
