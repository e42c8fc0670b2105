/*
 * Runs the Aran prologue step for sub-task 1 of quest "TutorialAran08" in world
 * "Rien_25ReadytoLeave2_0". Build looks up the task, the world and the dummy "AthenaPierce_02",
 * and returns false if any lookup fails; the other methods dereference these fields, so Build must
 * succeed first. IsActive needs both the world check and the quest start. OnEntry trims the UI and
 * places three arrows. OnUpdate hides the UI again every frame and puts a quest effect on the
 * dummy's agent once. OnExit removes the arrows and shows system messages again.
 */
using UnityEngine;
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueAran.NMap04
{
	class N01_Quest : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;

		/// <summary>
		/// Set once the quest effect exists on the dummy's agent, so OnUpdate creates it only once
		/// per instance. Nothing resets it.
		/// </summary>
		bool triggerEffect;

		//Build
		//------------------------------------------------------------------

		public override bool Build ()
		{
			task = Common.FindTask( "TutorialAran08", 1 );
			if( task == null ) return false;
			world = Common.FindWorld( "Rien_25ReadytoLeave2_0" );
			if( world == null ) return false;
			dummy = Common.FindDummy( "AthenaPierce_02" );
			if( dummy == null ) return false;
			return true;
		}

		public override bool IsActive ()
		{
			if( !Common.CheckWorld( world ) ) return false;
			if( !Common.CheckQuestStart( task ) ) return false;
			return true;
		}

		public override bool IsComplete ()
		{
			// The race check comes first, so when it fails the state completes even while the
			// quest is still open.
			if( !Common.CheckRaceType( Common.Aran ) ) return true;
			if( Common.CheckQuestPass( task ) ) return true;
			// task.NextTask relies on Build having set task; with a null task this line throws.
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
			Common.ShowMainUIStatus();
			Common.ShowMainUIController();
			Common.ShowMainUIJump();
			// Three arrows at x = 1200, 1400 and 1600, all at y 400 and angle 270. DeleteAllArrow
			// in OnExit removes them.
			Common.CreateArrow (1200, 400, 270);
			Common.CreateArrow (1400, 400, 270);
			Common.CreateArrow (1600, 400, 270);
		}

		public override void OnExit ()
		{
			Common.DeleteAllArrow();
			Common.ClearNotify();
			Common.ShowSystemMessage();
		}

		public override void OnUpdate ()
		{
			// These calls run every frame, not once, so anything that shows the HP/MP/EXP values
			// or the real level again is overridden on the next update.
			Common.FakeLevel( 250 );
			Common.ShowHpValue( false );
			Common.ShowMpValue( false );
			Common.ShowExpValue( false );
			Common.ShowCombatObject( false );

			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideSystemMessage();
			Common.HideAllWarp();
			Common.UpdateArrowVisible( true );
			if( !triggerEffect )
			{
				// GetAgent can return null before the dummy is present. The flag then stays false
				// and the lookup is tried again next frame.
				NGameObject.NObject.NField.Agent agent = Common.GetAgent( dummy );
				if( agent != null )
				{
					triggerEffect = true;
					Common.CreateQuestEffect2( agent.LogicAgent, false );
				}
			}
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;	
			// While the quest dialog has a live control, every effect is cleared, including the
			// one made above. Because triggerEffect stays true, that effect is not created again.
			if( scene.QuestDialog!=null && null != scene.QuestDialog.Control ) 
			{
				Common.DeleteAllEffect();  
			}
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
	}
}
