/*
 * Opening state of the Cygnus prologue, for sub-task 1 of "TutorialCygnus01" in world
 * "Empressroad_31Forestofbeginning_0". OnEntry hides the main UI and locks input. OnUpdate waits
 * until the dummy "Empressroad_Kinu_01" has an agent, then starts SelfTalk once: after one second
 * it shows a letter box, and after another second it calls TalkSelf(false). An accept in the
 * dialog starts ExitFx, which hides the letter box and then disables it. The state completes once
 * the task is passed or in process. OnExit unlocks input, calls SetBackground(false) and shows
 * system messages again.
 */
using System.Collections;
using System.Collections.Generic;
using Swift.Infra;
using NGameProcess.NStatic.NFunction;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap01
{
	public class N01_Self : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;

		/// <summary>
		/// Ensures SelfTalk starts only once, even though OnUpdate runs every frame. It stays
		/// false, and the agent lookup is tried again, while GetAgent returns null.
		/// </summary>
		bool triggerSelfTalk;
		
		public N01_Self()
		{
		}
		
		//Build
		//------------------------------------------------------------------
		
		public override bool Build ()
		{
			task = Common.FindTask( "TutorialCygnus01", 1 );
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
			// Counting "in process" as done lets N02_Left take over, since that state requires
			// CheckQuestProcess of the same sub-task.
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
			Common.SetBackground(false);
			Common.ShowSystemMessage();
		}
		
		public override void OnSelectNext( ClientLogic.Table.NXml.Quest.Task.Page page )
		{
		}

		public override void OnSelectAccept( ClientLogic.Table.NXml.Quest.Task.Page page )
		{
			// Starts ExitFx for any accepted page; the page's task is not compared with this
			// state's task.
			Common.StartCoroutine( ExitFx() );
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
			Common.HideSystemMessage();
			Common.HideAllWarp();
		}

		private IEnumerator SelfTalk()
		{
			yield return new UnityEngine.WaitForSeconds(1.0f);
			Common.ShowLetterBox();
			yield return new UnityEngine.WaitForSeconds(1.0f);
			Common.TalkSelf( false );
			yield break;
		}

		private IEnumerator ExitFx()
		{
			Common.HideLetterBox();
			// One second passes between hiding the letter box and disabling it.
			yield return new UnityEngine.WaitForSeconds(1.0f);
			Common.DisableLetterBox();
			yield break;
		}
	}
}
