/*
 * Leads the player to the egg once task TutorialEvan07 part 1 has started in
 * Farmstreet_23LostForest_0. OnEntry shows only the status and controller parts of the main UI and
 * lays out nine arrows at y 350. OnUpdate keeps the other UI and the Tuto_Mir_01 agent hidden, and
 * attaches a quest effect to the Tuto_DragonEgg_01 agent on the first frame that agent is found.
 * It deletes all effects in any frame where a quest dialog control exists. Completion follows a
 * passed task or a completed next task, and OnExit removes the arrows and notices.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap03
{
	internal class N02_Quest : State
	{
		Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld;
		Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyEgg;
		Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyMir;

		/// <summary>
		/// Set when the quest effect is attached, so the effect is created once per state instance;
		/// nothing in this class clears it.
		/// </summary>
		bool triggerEffect;
		
		public N02_Quest()
		{
		}
		
		public override bool Build()
		{
			task = Common.FindTask("TutorialEvan07", 1);
			if (task == null) { return false; }
			
			fromWorld = Common.FindWorld("Farmstreet_23LostForest_0");
			if (fromWorld == null) { return false; }
			
			dummyEgg = Common.FindDummy("Tuto_DragonEgg_01");
			if (dummyEgg == null) { return false; }
			
			dummyMir = Common.FindDummy("Tuto_Mir_01");
			if (dummyMir == null) { return false; }

			return true;
		}
		
		public override bool IsActive()
		{
			if (!Common.CheckWorld(fromWorld)) { return false; }
			if (!Common.CheckQuestStart(task)) { return false; }
			
			return true;
		}
		
		public override bool IsComplete()
		{
			if (!Common.CheckRaceType(Common.Evan)) { return true; }
			
			if (Common.CheckQuestPass(task)) { return true; }
			if (Common.CheckQuestComplete(task.NextTask)) { return true; }
			
			return false;
		}
		
		public override void OnEntry()
		{
			Common.HideSystemMessage();
			
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIController();
			
			// Seven arrows at angle 270 run from x 1500 down to 300 in steps of 200, and two at
			// angle 90 sit at x 1850 and 2000.
			Common.CreateArrow(1500, 350, 270);
			Common.CreateArrow(1300, 350, 270);
			Common.CreateArrow(1100, 350, 270);
			Common.CreateArrow(900, 350, 270);
			Common.CreateArrow(700, 350, 270);
			Common.CreateArrow(500, 350, 270);
			Common.CreateArrow(300, 350, 270);
			
			Common.CreateArrow(1850, 350, 90);
			Common.CreateArrow(2000, 350, 90);
		}
		
		public override void OnExit()
		{
			Common.DeleteAllArrow();
			Common.ClearNotify();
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
			
			// Arrow visibility is reapplied every frame, not only once after OnEntry creates the
			// arrows.
			Common.UpdateArrowVisible(true);
			
			Common.HideAgent(dummyMir, 0.0f);
			
			if (!triggerEffect)
			{
				// Retried every frame while GetAgent gives null, until the egg agent exists.
				NGameObject.NObject.NField.Agent agent = Common.GetAgent(dummyEgg);
				if (agent != null)
				{
					triggerEffect = true;
					Common.CreateQuestEffect2(agent.LogicAgent, false);
				}
			}
			
			// remove the quest effect once the quest dialog is shown
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Because triggerEffect stays true, the effect deleted here is not recreated after the
			// dialog closes.
			if (null != field.QuestDialog && null != field.QuestDialog.Control)
			{
				Common.DeleteAllEffect();
			}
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
	}
}
