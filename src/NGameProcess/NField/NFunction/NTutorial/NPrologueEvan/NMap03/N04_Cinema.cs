/*
 * Plays the egg cinema once task TutorialEvan07 part 3 is complete in Farmstreet_23LostForest_0.
 * OnEntry locks input, opens a black screen effect and starts EvanTutorialCinema with
 * PlayCinemaSuccess as its callback. PlayCinemaSuccess hides the egg agent, closes the screen
 * effect and calls CQ_Self on the task. OnExit repeats the egg hiding and screen closing, then
 * unlocks input. The state completes for a non-Evan character or a passed task, but is held open
 * while a quest reward popup is active.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap03
{
	internal class N04_Cinema : State
	{
		Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyEgg;
		Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyMir;

		public N04_Cinema()
		{
		}
		
		public override bool Build()
		{
			task = Common.FindTask("TutorialEvan07", 3);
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
			
			if (!Common.CheckQuestComplete(task))
			{
				return false;
			}
			
			return true;
		}
		
		public override bool IsComplete()
		{
			if (!Common.CheckRaceType(Common.Evan)) { return true; }
			
			// avoid reward popup blocked
			if (Common.CheckActiveQuestRewardPopup()) { return false; }
			
			// Reached only while no reward popup is active. Unlike the other states here, a
			// completed next task does not end this one.
			if (Common.CheckQuestPass(task)) { return true; }
			
			return false;
		}
		
		public override void OnEntry()
		{
			Common.HideSystemMessage();
			
			Common.HideMainUI();
			Common.LockInput();
			
			ScreenFx.Open("black");
			// The black screen opens before the cinema starts; both PlayCinemaSuccess and OnExit
			// close it.
			NGameObject.NObject.NField.NControl.Cinema.Open("EvanTutorialCinema", PlayCinemaSuccess);
		}
		
		public override void OnExit()
		{
			// Repeats what PlayCinemaSuccess does, so the egg is hidden and the screen effect
			// closed even if the state exits without that callback having run.
			Common.HideAgent(dummyEgg, 0.0f);
			
			ScreenFx.Close();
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
		
		private void PlayCinemaSuccess()
		{
			Common.HideAgent(dummyEgg, 0.0f);
			
			ScreenFx.Close();
			// CQ_Self is called on this task after the cinema; IsComplete then waits for the task
			// to pass and for any reward popup to close.
			Common.CQ_Self(task);
		}
	}
}
