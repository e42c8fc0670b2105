/*
 * Self-talk step for sub-task 1 of "TutorialCygnus03" in the forest world, active once that task
 * has started. OnEntry hides the main UI and locks input. OnUpdate waits for the dummy
 * "Empressroad_Kinu_01" to have an agent, then starts SelfTalk once, which calls TalkSelf(true)
 * after two seconds. The state completes when the task is passed or in process, or when the race
 * check fails. OnExit unlocks input.
 */
using System.Collections;
using System.Collections.Generic;
using Swift.Infra;
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap01
{
	class N08_Self : State
	{
		//Condition
		//------------------------------------------------------------------		
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;
		
		/// <summary>
		/// Latches after the agent is found, so SelfTalk starts only once. While GetAgent returns
		/// null it stays false and the lookup is tried again on each update.
		/// </summary>
		bool triggerSelfTalk;
		
		public N08_Self()
		{
		}
		
		//Build
		//------------------------------------------------------------------
		
		public override bool Build ()
		{
			task = Common.FindTask( "TutorialCygnus03", 1 );
			if( task == null ) return false;
			world = Common.FindWorld( "Empressroad_31Forestofbeginning_0" );
			if( world == null ) return false;
			dummy = Common.FindDummy( "Empressroad_Kinu_01" );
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
			if( !Common.CheckRaceType( Common.Cygnus ) ) return true;
			if( Common.CheckQuestPass( task ) ) return true;
			// As in N01_Self, "in process" counts as done, so the state ends as soon as the quest
			// moves past its start.
			if( Common.CheckQuestProcess( task ) ) return true;
			return false;
		}
		
		//Entry
		//------------------------------------------------------------------
		
		public override void OnEntry ()
		{
			Common.HideMainUI();
			Common.LockInput();
		}
		
		public override void OnExit ()
		{
			Common.UnlockInput();
		}

		public override void OnSelectAccept( ClientLogic.Table.NXml.Quest.Task.Page page )
		{
		}
		
		public override void OnUpdate ()
		{
			if( !triggerSelfTalk )
			{
				NGameObject.NObject.NField.Agent agent = Common.GetAgent(dummy);
				if( agent != null )
				{
					triggerSelfTalk = true;
					Common.StartCoroutine(SelfTalk());
				}
			}

			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideAllWarp();		
		}

		private IEnumerator SelfTalk()
		{	
			// Two seconds here, where the other self-talk states wait one second.
			yield return new UnityEngine.WaitForSeconds(2.0f);
			Common.TalkSelf( true );
		}
	}
}
