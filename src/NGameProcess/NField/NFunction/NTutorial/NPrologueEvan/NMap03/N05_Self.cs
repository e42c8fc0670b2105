/*
 * State active while task TutorialEvan08 part 1 has started in Farmstreet_23LostForest_0. OnEntry
 * hides the main UI, locks input and starts SelfTalk, which triggers self-talk on its first step
 * with no delay. Every OnUpdate hides the usual UI along with both the Tuto_Mir_01 and
 * Tuto_DragonEgg_01 agents, so the egg hidden after the cinema stays hidden. The state completes
 * for a non-Evan character, a passed task or a completed next task. OnExit unlocks input and shows
 * system messages.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap03
{
	internal class N05_Self : State
	{
		Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyEgg;
		Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyMir;

		public N05_Self()
		{
		}
		
		public override bool Build()
		{
			task = Common.FindTask("TutorialEvan08", 1);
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
			// A character that is not Evan completes this state immediately, skipping it.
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
			Common.HideAgent(dummyMir, 0.0f);
			// Here the egg is hidden every frame as well, while the earlier Lost Forest states
			// hide only Mir.
			Common.HideAgent(dummyEgg, 0.0f);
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
			// TalkSelf runs on the coroutine's first step, and yield break then ends it. There is
			// no wait, unlike the 1.5 s delay in the map's opening self-talk.
			Common.TalkSelf(true);
			yield break;
		}
	}
}
