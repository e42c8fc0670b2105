/*
 * Self-talk step for sub-task 4 of "TutorialCygnus01", active once that sub-task is complete.
 * OnEntry hides the main UI, locks input and starts SelfTalk, which calls TalkSelf(true) after one
 * second. The state completes only on a passed task or a failed race check; unlike the earlier
 * steps it does not check the next task. OnUpdate keeps warps, the self quest icon and the dialog
 * close button hidden every frame, and OnExit unlocks input.
 */
using System.Collections;
using System.Collections.Generic;
using Swift.Infra;
using UnityEngine;
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap01
{
	public class N05_Self : State
	{
		//Condition
		//------------------------------------------------------------------		
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		public N05_Self()
		{
		}

		//Build
		//------------------------------------------------------------------
		
		public override bool Build ()
		{
			task = Common.FindTask( "TutorialCygnus01", 4 );
			if( task == null ) return false;
			world = Common.FindWorld( "Empressroad_31Forestofbeginning_0" );
			if( world == null ) return false;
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
			if( Common.CheckQuestPass( task ) ) return true;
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

		public override void OnSelectComplete( ClientLogic.Table.NXml.Quest.Task.Page page )
		{
		}
		
		public override void OnUpdate ()
		{
			Common.HideAllWarp();
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
		}
		
		private IEnumerator SelfTalk()
		{
			// Unity's WaitForSeconds counts scaled time, so this delay grows if Time.timeScale is
			// lowered.
			yield return new WaitForSeconds( 1.0f );
			Common.TalkSelf( true );
		}
	}
}
