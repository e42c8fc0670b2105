/*
 * Completion step for sub-task 2 of "TutorialCygnus02", active once that sub-task is complete.
 * Like N06_Quest, it shows the trimmed UI and the talk hint, marks the dummy's agent once with
 * CreateQuestEffect2 (here with true), and clears effects while the quest dialog has a control.
 * IsComplete waits for any quest reward popup to close before it accepts a passed task. OnExit
 * calls ShowSuccess before removing the arrows and hint.
 */
using Swift.Infra;
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap01
{
	public class N07_Quest : State
	{
		//Condition
		//------------------------------------------------------------------
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;

		bool triggerEffect;

		//Build
		//------------------------------------------------------------------

		public override bool Build ()
		{
			task = Common.FindTask( "TutorialCygnus02", 2 );
			if( task == null ) return false;
			world = Common.FindWorld( "Empressroad_31Forestofbeginning_0" );
			if( world == null ) return false;
			dummy = Common.FindDummy( "Empressroad_Kinu_01" );
			if( dummy == null ) return false;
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
			// Checked before the pass check, so the state does not end while a reward popup is
			// active, even if the task has passed. ShowSuccess therefore runs only after the popup
			// is gone.
			if( Common.CheckActiveQuestRewardPopup() ) return false;
			if( Common.CheckQuestPass( task ) ) return true;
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
			Common.NotifySimpleText( "UITutorialUI_TalkToKinu" );
		}
		
		public override void OnExit ()
		{
			// Runs on every exit, including one caused by a failed race check.
			Common.ShowSuccess();
			Common.DeleteAllArrow();
			Common.ClearNotify();
		}

		public override void OnSelectComplete( ClientLogic.Table.NXml.Quest.Task.Page page )
		{
		}
		
		public override void OnUpdate ()
		{
			if( !triggerEffect )
			{
				NGameObject.NObject.NField.Agent agent = Common.GetAgent( dummy );
				if( agent != null )
				{
					triggerEffect = true;
					// Passes true, where the start step N06_Quest passes false.
					Common.CreateQuestEffect2( agent.LogicAgent, true );
				}
			}	

			Common.UpdateArrowVisible( true );
			Common.HideAllWarp();
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();

			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;	
			if( scene.QuestDialog!=null && null != scene.QuestDialog.Control ) 
			{
				Common.DeleteAllEffect();  
			}
		}
	}
}
