/*
 * Movement step for sub-task 2 of "TutorialCygnus01", active once that sub-task is complete.
 * OnEntry shows status, controller and jump with the same three arrows, navigation arrow and hint
 * as N02_Left, without N02_Left's delay. Each update keeps the arrows visible. The first time
 * CheckPositionX(780.0f) returns false, it locks input, hides the UI, stands the character, clears
 * pressed input and calls Common.CQ_Self on the task. OnExit removes the arrows and hint, unlocks
 * input and shows system messages again.
 */
using Swift.Infra;
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap01
{
	class N03_Move : State
	{
		//Condition
		//------------------------------------------------------------------
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		
		//Trigger
		//------------------------------------------------------------------
		bool triggerQuest;

		//Build
		//------------------------------------------------------------------
		
		public override bool Build ()
		{
			task = Common.FindTask( "TutorialCygnus01", 2 );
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
			if( Common.CheckQuestComplete( task.NextTask ) ) return true;
			return false;
		}
		
		//Entry
		//------------------------------------------------------------------
		
		public override void OnEntry ()
		{
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIController();
			Common.ShowMainUIJump();
			Common.CreateArrow (1400, 300, 90);
			Common.CreateArrow (1200, 300, 90);
			Common.CreateArrow (1000, 300, 90);
			Common.CreateNaviArrow (738, 300, 0);
			Common.NotifySimpleText( "UITutorialUI_MoveKinu" );
		}
		
		public override void OnExit ()
		{
			Common.DeleteAllArrow();
			Common.UnlockInput();
			Common.ClearNotify();
			Common.ShowSystemMessage();
		}

		public override void OnUpdate ()
		{
			Common.HideAllWarp();
			Common.HideSelfQuestIcon();
			Common.UpdateArrowVisible( true );
			Common.HideSystemMessage();
			
			// triggerQuest makes the position check fire only once. The hide and arrow calls above
			// keep running every frame afterwards.
			if( triggerQuest ) return;
			// The trigger fires on the negated result. The navigation arrow from OnEntry sits at x
			// 738, on the low side of the 780 threshold.
			if( !Common.CheckPositionX( 780.0f ) )
			{
				triggerQuest = true;
				// Input is locked here rather than in OnEntry, and only OnExit unlocks it, so it
				// stays locked until the state ends.
				Common.LockInput();
				Common.HideMainUI();
				Common.SetStand();
				Common.ClearPressed();
				Common.CQ_Self(task);
			}
		}
	}
}
