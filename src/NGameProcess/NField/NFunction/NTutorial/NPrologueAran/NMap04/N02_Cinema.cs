/*
 * Plays a cinema for sub-task 2 of "TutorialAran08" in the same world. The state becomes active
 * once that sub-task is complete. OnEntry locks input, opens the "black" screen effect, and opens
 * the cinema "AranTutorialCinema" with PlayCinemaSuccess as its callback. That callback calls
 * Common.CQ_Self on the task, which moves the quest forward so IsComplete can later see a passed
 * task or a completed next task. OnUpdate keeps the trimmed UI hidden every frame.
 */
using UnityEngine;
using NGameProcess.NStatic.NFunction;
using UIBase.NComponent;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueAran.NMap04
{
	class N02_Cinema : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		bool triggerEffect;

		//Build
		//------------------------------------------------------------------

		public override bool Build ()
		{
			task = Common.FindTask( "TutorialAran08", 2 );
			if( task == null ) return false;
			world = Common.FindWorld( "Rien_25ReadytoLeave2_0" );
			if( world == null ) return false;
			return true;
		}		
		
		public override bool IsActive ()
		{
			if( !Common.CheckWorld( world ) ) return false;
			// Gated on CheckQuestComplete of sub-task 2, where N01_Quest gates on CheckQuestStart
			// of sub-task 1.
			if( !Common.CheckQuestComplete( task ) ) return false;
			return true;
		}

		public override bool IsComplete ()
		{
			if( !Common.CheckRaceType( Common.Aran ) ) return true;
			if( Common.CheckQuestPass( task ) ) return true;
			if( Common.CheckQuestComplete( task.NextTask ) ) return true;
			return false;
		}

		//Entry
		//------------------------------------------------------------------

		public override void OnEntry ()
		{	
			Common.FakeSuitItemAranCapeChange();
			Common.HideSystemMessage();
			Common.HideMainUI();
			// Input stays locked for the whole cinema. Nothing in this class unlocks it before
			// OnExit.
			Common.LockInput();
			ScreenFx.Open( "black" );
			// The quest moves forward only through this callback. If Cinema.Open never invokes it,
			// only the race check or the quest's own state can end the step.
			NGameObject.NObject.NField.NControl.Cinema.Open("AranTutorialCinema", PlayCinemaSuccess);
		}

		public override void OnExit ()
		{
			Common.UnlockInput();
			Common.ShowSystemMessage();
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

		private void PlayCinemaSuccess()
		{
			// The only place this state calls CQ_Self, and it runs after the cinema rather than on
			// entry.
			Common.CQ_Self( task );
		}
	}
}
