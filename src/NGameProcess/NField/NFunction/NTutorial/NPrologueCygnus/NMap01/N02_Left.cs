/*
 * Teaches moving left, for sub-task 1 of "TutorialCygnus01" while that task is in process. OnEntry
 * starts a coroutine that hides the main UI, waits one second, shows status, controller and jump,
 * focuses the controller's left button, and shows the move hint, three arrows at angle 90 and a
 * navigation arrow at x 738. OnUpdate polls the field's Toggle.Left, and the first time it is set
 * calls Common.QA_Tutorial(task, 0). The state completes when the task passes or its next task is
 * complete. OnExit releases focus, clears the hint and arrows, and shows system messages again.
 */
using System.Collections;
using System.Collections.Generic;
using Swift.Infra;
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap01
{
	class N02_Left : State
	{
		//Condition
		//------------------------------------------------------------------
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		
		//Trigger
		//------------------------------------------------------------------
		bool trigger;
		
		//Build
		//------------------------------------------------------------------
		
		public override bool Build ()
		{
			task = Common.FindTask( "TutorialCygnus01", 1 );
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
			if( !Common.CheckQuestProcess( task ) ) return false;
			return true;
		}
		
		public override bool IsComplete ()
		{
			if( !Common.CheckRaceType( Common.Cygnus ) ) return true;
			if( Common.CheckQuestPass( task ) ) return true;
			if( Common.CheckQuestComplete( task.NextTask ) ) return true;
			return false;
		}
		
		//Entry
		
		public override void OnEntry ()
		{	
			Common.StartCoroutine( OnEntryCoroutine() );
		}
		
		public override void OnExit ()
		{
			Common.ReleaseAllFocus2( false );
			Common.ClearNotify();
			Common.DeleteAllArrow();
			Common.ShowSystemMessage();
		}

		public override void OnUpdate ()
		{
			Common.HideAllWarp();
			Common.HideSelfQuestIcon();
			Common.HideSystemMessage();
			
			// trigger latches on the first left toggle, so QA_Tutorial is called only once per
			// instance. The hide calls above still run every frame after that.
			if( trigger ) return;
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
			if( scene.Toggle.Left )
			{
				trigger = true;
				Common.QA_Tutorial( task, 0 );
			}
		}

		private IEnumerator OnEntryCoroutine() 
		{
			Common.HideMainUI();
			yield return new UnityEngine.WaitForSeconds(1.0f);
			Common.ShowMainUIStatus();
			Common.ShowMainUIController();
			Common.ShowMainUIJump();

			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
			// These are created only after the one-second wait, so during the first second there
			// is no focus, hint or arrow.
			Common.CaptureFocus2( scene.MainInterface.Control.ControlContainer.LeftButton, false, false );
			Common.NotifySimpleText( "UITutorialUI_MoveKinu" );
			Common.CreateArrow (1400, 300, 90);
			Common.CreateArrow (1200, 300, 90);
			Common.CreateArrow (1000, 300, 90);
			Common.CreateNaviArrow (738, 300, 0);
			
			// This final yield only ends the coroutine one frame later; no work follows it.
			yield return null;
		}
	}
}
