/*
 * Quest step for sub-task 1 of "TutorialCygnus02", active once it has started in the forest world.
 * OnEntry shows status, controller and jump, plus the "UITutorialUI_TalkToKinu" hint. Each update
 * puts a quest effect on the dummy's agent once that agent exists, keeps arrows visible and warps
 * and icons hidden, and clears all effects while the quest dialog has a control. The state
 * completes on a passed task, a completed next task or a failed race check. OnExit removes the
 * arrows and the hint.
 */
using Swift.Infra;
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap01
{
	public class N06_Quest : State
	{
		//Condition
		//------------------------------------------------------------------
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;

		/// <summary>
		/// Set once the quest effect is created, so it is not recreated each frame. DeleteAllEffect
		/// below does not reset it.
		/// </summary>
		bool triggerEffect;

		//Build
		//------------------------------------------------------------------

		public override bool Build ()
		{
			task = Common.FindTask( "TutorialCygnus02", 1 );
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
			if( !Common.CheckQuestStart( task ) ) return false;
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
			Common.NotifySimpleText( "UITutorialUI_TalkToKinu" );
		}
		
		public override void OnExit ()
		{
			Common.DeleteAllArrow();
			Common.ClearNotify();
		}
		
		//Control
		//------------------------------------------------------------------

		public override void OnSelectAccept( ClientLogic.Table.NXml.Quest.Task.Page page )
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
					// The second argument is false here; N07_Quest passes true at the completion
					// step.
					Common.CreateQuestEffect2( agent.LogicAgent, false );
				}
			}

			// This class creates no arrows itself. DeleteAllArrow in OnExit removes any arrows
			// present.
			Common.UpdateArrowVisible( true );
			Common.HideAllWarp();
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();

			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;	
			// QuestDialog and its Control are both null-checked. The effect is cleared while the
			// dialog is open and does not come back after it closes.
			if( scene.QuestDialog!=null && null != scene.QuestDialog.Control ) 
			{
				Common.DeleteAllEffect();  
			}
		}
	}
}
