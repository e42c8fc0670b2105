/*
 * Opening state for Farmstreet_23LostForest_0, active while the player is in that world and task
 * TutorialEvan06 part 1 has started. OnEntry hides the main UI, locks input and starts a coroutine
 * that triggers self-talk after 1.5 seconds. OnUpdate keeps the status values, combat objects,
 * quest icon, dialog close button, system messages and warps hidden, and hides the Tuto_Mir_01
 * agent every frame. The state completes for a non-Evan character, a passed task or a completed
 * next task. OnExit unlocks input and shows system messages again.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap03
{
	internal class N01_Self : State
	{
		Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyEgg;
		Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyMir;

		public N01_Self()
		{
		}
		
		public override bool Build()
		{
			// Every lookup must succeed for Build to return true; the first null result stops it.
			task = Common.FindTask("TutorialEvan06", 1);
			if (task == null) { return false; }
			
			world = Common.FindWorld("Farmstreet_23LostForest_0");
			if (world == null) { return false; }
			
			dummyEgg = Common.FindDummy("Tuto_DragonEgg_01");
			if (dummyEgg == null) { return false; }
			
			dummyMir = Common.FindDummy("Tuto_Mir_01");
			if (dummyMir == null) { return false; }

			return true;
		}
		
		public override bool IsActive()
		{
			if (!Common.CheckWorld(world)) { return false; }
			
			if (!Common.CheckQuestStart(task))
			{
				return false;
			}
			
			return true;
		}
		
		public override bool IsComplete()
		{
			// Characters that are not Evan skip this step, because the state reports complete at
			// once.
			if (!Common.CheckRaceType(Common.Evan)) { return true; }
			
			if (Common.CheckQuestPass(task)) { return true; }
			if (Common.CheckQuestComplete(task.NextTask)) { return true; }
			
			return false;
		}
		
		public override void OnEntry()
		{
			Common.HideMainUI();
			Common.LockInput();
			
			Common.StartCoroutine(SelfTalk());
		}
		
		public override void OnExit()
		{
			Common.UnlockInput();
			Common.ShowSystemMessage();
		}
		
		public override void OnUpdate()
		{
			Common.ShowHpValue(false);
			Common.ShowMpValue(false);
			Common.ShowExpValue(false);
			Common.ShowCombatObject(false);
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideSystemMessage();
			Common.HideAllWarp();
			// Called every frame, so the Mir agent stays hidden even if it appears after OnEntry.
			Common.HideAgent(dummyMir, 0.0f);
		}
		
		public override void OnWait()
		{
		}
		
		public override void OnSelectNext(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}
		
		public override void OnSelectRefuse(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}
		
		public override void OnSelectAccept(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}
		
		public override void OnSelectComplete(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}
		
		public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}
		
		public override void OnContactNPC()
		{
		}
		
		private System.Collections.IEnumerator SelfTalk()
		{
			yield return new UnityEngine.WaitForSeconds(1.5f);
			// Self-talk begins 1.5 s after OnEntry started the coroutine.
			Common.TalkSelf(true);
		}
	}
}
