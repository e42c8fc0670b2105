/*
 * Opening tutorial state for Farmstreet_22FarmForestTrail_0. It is active while the player is in
 * that world, and it requires task TutorialEvan05 part 1 and the dummy Tuto_Gustav_01 to resolve
 * in Build. OnEntry hides the main UI, locks input and starts a coroutine that triggers self-talk
 * after 1.5 seconds. Every OnUpdate keeps the status values, combat objects, quest icon, dialog
 * close button, system messages and warps hidden. The state completes for a non-Evan character, a
 * passed task or a completed next task, and OnExit unlocks input.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap02
{
	internal class N01_Self : State
	{
		Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight npcGustav;

		public N01_Self()
		{
		}
		
		public override bool Build()
		{
			// Build returns false at the first lookup that comes back null, so a missing table
			// entry leaves the state unbuilt.
			task = Common.FindTask("TutorialEvan05", 1);
			if (task == null) { return false; }
			
			world = Common.FindWorld("Farmstreet_22FarmForestTrail_0");
			if (world == null) { return false; }
			
			npcGustav = Common.FindDummy("Tuto_Gustav_01");
			if (npcGustav == null) { return false; }

			return true;
		}
		
		public override bool IsActive()
		{
			if (!Common.CheckWorld(world)) { return false; }
			
			if (Common.CheckQuestStart(task))
			{
				return true;
			}
			else
			{
				return true;
			}
		}
		
		public override bool IsComplete()
		{
			// A character that is not an Evan completes the state at once, which skips this
			// tutorial step.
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
			// Undoes the LockInput from OnEntry and shows the system message that each OnUpdate
			// hid.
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
			// Self-talk starts 1.5 s after OnEntry, counted from when the coroutine is started.
			yield return new UnityEngine.WaitForSeconds(1.5f);
			Common.TalkSelf(true);
		}
	}
}
