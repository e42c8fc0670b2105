/*
 * Reward step for sub-task 2 of "TutorialAran09", active in world "Rien_21WoundedSoldierCamp_0"
 * once that sub-task is complete. Build also looks up sub-task 1 of "TutorialAran10" and a place,
 * and fails if either is missing. OnEntry locks input and starts SelfTask, which calls
 * Common.CQ_Self on the task at once. IsComplete keeps the state open while a quest reward popup
 * is active, then ends it once either task has passed. OnExit only unlocks input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Swift.Infra;
using NGameProcess.NStatic.NFunction;
using Logic.NPerform.NGame.NItem;
using Logic.NTable.NFlyweight.NBattle.NSkill;
using Logic.NPerform.NGame.NSkill;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueAran.NMap04
{
	class N03_SkipReward : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		/// <summary>
		/// Second completion condition: if this later task has passed, the state also ends.
		/// </summary>
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight finishTask;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NWorld.Place.Flyweight place;

		//Build
		//------------------------------------------------------------------

		public override bool Build ()
		{
			task = Common.FindTask( "TutorialAran09", 2 );
			if( task==null ) return false;
			finishTask = Common.FindTask( "TutorialAran10", 1 );
			if( finishTask == null ) return false;
			world = Common.FindWorld( "Rien_21WoundedSoldierCamp_0" );
			if( world==null ) return false;
			place = Common.FindPlace( "Rien_01IceCave_0_Start1" );
			if( place==null ) return false;
			return true;
		}
		
		public override bool IsActive ()
		{
			if( !Common.CheckWorld( world ) ) return false;
			if( !Common.CheckQuestComplete( task ) ) return false;
			return true;
		}

		public override bool IsComplete ()
		{
			if( !Common.CheckRaceType( Common.Aran ) ) return true;
			// This check sits before the pass checks, so the state stays open, with input locked,
			// while the reward popup shows, even after the task has passed. Moving it lower would
			// let the state exit with the popup still up.
			if( Common.CheckActiveQuestRewardPopup() ) return false;
			if( Common.CheckQuestPass( task ) ) return true;
			if( Common.CheckQuestPass( finishTask ) ) return true;
			return false;
		}

		//Entry
		//------------------------------------------------------------------

		public override void OnEntry ()
		{		
			Common.FakeSuitItemAranCapeChange();
			Common.HideSystemMessage();
			Common.HideMainUI();
			Common.LockInput();
			// The coroutine calls CQ_Self on its first step and then ends. It contains no wait.
			Common.StartCoroutine(SelfTask());
		}

		public override void OnExit ()
		{
			Common.UnlockInput();
		}

		public override void OnUpdate ()
		{
			Common.FakeLevel( 250 );
			Common.ShowHpValue( false );
			Common.ShowMpValue( false );
			Common.ShowExpValue( false );
			Common.ShowCombatObject( false );

			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideSystemMessage();
			Common.HideAllWarp();
		}

		public override void OnWait()
		{
		}

		public override void OnSelectNext( ClientLogic.Table.NXml.Quest.Task.Page page )
		{
		}

		public override void OnSelectRefuse( ClientLogic.Table.NXml.Quest.Task.Page page )
		{
		}

		public override void OnSelectAccept( ClientLogic.Table.NXml.Quest.Task.Page page )
		{
		}

		public override void OnSelectComplete( ClientLogic.Table.NXml.Quest.Task.Page page )
		{
		}

		public override void OnSkipTutorial( Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight )
		{
		}

		public override void OnContactNPC ()
		{
		}
		
		/// <summary>
		/// No yield comes before the call, so the work happens when StartCoroutine first steps the
		/// coroutine.
		/// </summary>
		private IEnumerator SelfTask()
		{
			Common.CQ_Self( task );
			yield break;
		}
	}
}
