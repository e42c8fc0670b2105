/*
 * Self-talk step for sub-task 3 of "TutorialCygnus01", which also looks up the skip entry
 * "Skip_PrologueCygnus". OnEntry hides the UI, locks input and starts SelfTalk, which waits one
 * second and calls TalkSelf(true). Refusing the matching page has two outcomes. Without
 * Entity.Channel, SelfTalk runs again. With a channel, a skip request is sent and skipPending
 * holds the state open until OnSkipTutorial clears it. Otherwise the state completes on a passed
 * task or a completed next task.
 */
using System.Collections;
using System.Collections.Generic;
using Swift.Infra;
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap01
{
	class N04_Self : State
	{
		//Condition
		//------------------------------------------------------------------		
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight skip;

		//Trigger
		//------------------------------------------------------------------
		bool skipPending;

		//Build
		//------------------------------------------------------------------

		public override bool Build ()
		{
			task = Common.FindTask( "TutorialCygnus01", 3 );
			if( task == null ) return false;
			world = Common.FindWorld( "Empressroad_31Forestofbeginning_0" );
			if( world == null ) return false;
			skip = Common.FindSkip( "Skip_PrologueCygnus" );
			if( skip == null ) return false;
			return true;
		}

		//Condition
		//------------------------------------------------------------------

		public override bool IsActive ()
		{
			if( !Common.CheckWorld( world ) ) return false;
			if( !Common.CheckQuestComplete( task ) ) return false;
			return true;
		}

		public override bool IsComplete ()
		{
			if( !Common.CheckRaceType( Common.Cygnus ) ) return true;
			// skipPending is true from the skip request until OnSkipTutorial, so the state cannot
			// end during a skip. The check comes after the race check, so a failing race check
			// still completes the state.
			if( skipPending ) return false;
			if( Common.CheckQuestPass( task ) ) return true;
			if( Common.CheckQuestComplete( task.NextTask ) ) return true;
			return false;
		}

		//Entry
		//------------------------------------------------------------------

		public override void OnEntry ()
		{	
			Common.HideMainUI();
			Common.LockInput();
			Common.StartCoroutine( SelfTalk() );
		}

		public override void OnExit ()
		{
			Common.UnlockInput();
		}

		public override void OnSelectRefuse( ClientLogic.Table.NXml.Quest.Task.Page page )
		{
			// Both the quest index and the sub-index must match, and a refusal of any other page
			// is ignored. For example, a page from sub-task 2 of the same quest fails the second
			// check.
			if( task.Quest.QuestIndex != page.Task.QuestIndex ) return;
			if( task.SubIndex != page.Task.SubIndex ) return;

			// Without a channel the refusal only starts SelfTalk again, so TalkSelf(true) runs
			// after one more second. With a channel, skip.Index.Value is sent instead.
			if( Logic.Static.Entity.Channel == null )
			{
				Common.StartCoroutine( SelfTalk() );
				return;
			}
			else
			{
				skipPending = true;
				Common.QA_TutorialSkip( skip.Index.Value );
				return;
			}
		}

		public override void OnSelectAccept( ClientLogic.Table.NXml.Quest.Task.Page page )
		{
		}

		public override void OnSkipTutorial( Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight )
		{
			// Asserts that the callback's flyweight is the one found in Build, then clears the
			// pending flag.
			Trace.Assert( skip == flyweight );
			skipPending = false;
		}

		public override void OnUpdate ()
		{
			Common.HideAllWarp();
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
		}

		private IEnumerator SelfTalk()
		{
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;

			yield return new UnityEngine.WaitForSeconds(1.0f);
			Common.TalkSelf( true );
			yield break;
		}
	}
}
