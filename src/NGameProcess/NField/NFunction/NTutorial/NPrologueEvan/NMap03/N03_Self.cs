/*
 * Shows the hand tutorial UI once task TutorialEvan07 part 2 is complete in
 * Farmstreet_23LostForest_0. OnEntry locks input and asks the UI loader for an EvanTutorialHand,
 * keeping the returned object. When loading finishes, LoadCompleteHandUI enables its control and
 * starts SelfTalk. SelfTalk disables and unloads the hand after 3 seconds, clears the field, waits
 * 0.5 seconds more and triggers self-talk. OnUpdate keeps the usual UI and the Tuto_Mir_01 agent
 * hidden, and the state ends for a non-Evan character, a passed task or a completed next task.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap03
{
	internal class N03_Self : State
	{
		Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyEgg;
		Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummyMir;

		/// <summary>
		/// Holds the loaded hand UI from OnEntry until SelfTalk unloads it and sets it to null.
		/// Both the load callback and the coroutine read it.
		/// </summary>
		NGameObject.NObject.NField.NControl.EvanTutorialHand evanTutorialHand;
		
		public N03_Self()
		{
		}
		
		public override bool Build()
		{
			task = Common.FindTask("TutorialEvan07", 2);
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
			
			if (Common.CheckQuestPass(task)) { return true; }
			if (Common.CheckQuestComplete(task.NextTask)) { return true; }
			
			return false;
		}
		
		public override void OnEntry()
		{
			Common.HideSystemMessage();
			
			Common.HideMainUI();
			Common.LockInput();

			// LoadCompleteHandUI reads this field rather than its parameter, so the field must
			// already hold the loaded object when the callback runs.
			evanTutorialHand = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EvanTutorialHand>.Load(LoadCompleteHandUI);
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
			
			// Mir is hidden again every frame, as in the earlier Lost Forest states.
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
			yield return new UnityEngine.WaitForSeconds(3.0f);
			
			// The control is disabled before the object is unloaded, and the reference is dropped
			// afterwards.
			evanTutorialHand.Control.Disable();
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EvanTutorialHand>.Unload(evanTutorialHand);
			evanTutorialHand = null;
			
			// With this extra 0.5 s, self-talk starts 3.5 s after the load callback.
			yield return new UnityEngine.WaitForSeconds(0.5f);
			Common.TalkSelf(true);
		}
		
		private void LoadCompleteHandUI(NGameObject.NObject.NField.NControl.EvanTutorialHand objectControl)
		{
			evanTutorialHand.Control.Enable(true);
			
			Common.StartCoroutine(SelfTalk());
		}
	}
}
