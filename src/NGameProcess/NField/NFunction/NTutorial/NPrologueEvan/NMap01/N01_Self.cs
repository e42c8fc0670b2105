/*
 * The first Evan prologue step. It is active in its world while step 1 of TutorialEvan01 has
 * started. On entry it hides the main UI, locks input, shows the letterbox after 1.5 seconds and
 * opens the dialog one second after that. Refusing this task's own page, when a channel exists,
 * sends a tutorial-skip request and sets skipPending. OnSkipTutorial clears skipPending. While it
 * is set, IsComplete stays false. Otherwise the step finishes when the task passes or the next
 * task is complete, or at once for a character that is not Evan.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap01 {

	using NGameObject.NObject;
	using UnityEngine;
	using System.Collections;

	class N01_Self : State {

		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NWorld.Place.Flyweight place;
		private Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight skip;
		private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight npcUtah;
		
		/// <summary>
		/// Set when a skip request is sent and cleared in OnSkipTutorial.
		/// </summary>
		private bool skipPending;

		public N01_Self()
		{
		}

		public override bool Build()
		{
			this.task = Common.FindTask("TutorialEvan01", 1);
			if (this.task == null) {
				return false;
			}

			this.world = Common.FindWorld("Farmstreet_21FrontYard_0");
			if (this.world == null) {
				return false;
			}

			this.place = Common.FindPlace("Farmstreet_21FrontYard_0_Start1");
			if(null == this.place) {
				return false;
			}

			this.npcUtah = Common.FindDummy("Tuto_Utah_01");
			if(null == this.npcUtah) {
				return false;
			}

			this.skip = Common.FindSkip("Skip_PrologueEvan");
			if(null == this.skip) {
				return false;
			}

			return true;
		}

		public override bool IsActive()
		{
			if(false == Common.CheckWorld(this.world)) {
				return false;
			}

			if (false == Common.CheckQuestStart(this.task)) {
				return false;
			}

			return true;
		}

		public override bool IsComplete()
		{
			if(false == Common.CheckRaceType(Common.Evan))
			{
				return true;
			}

			if (true == this.skipPending) {
				return false;
			}


			if (true == Common.CheckQuestPass(this.task)) {
				return true;
			}

			// The step also finishes once the next task is complete.
			if(true == Common.CheckQuestComplete(this.task.NextTask)) {
				return true;
			}

			return false;
		}

		public override void OnEntry()
		{
			Common.HideMainUI();
            Common.LockInput();

			Common.StartCoroutine(this.SelfTalk());

		}

		public override void OnExit()
		{
			Common.UnlockInput();
			Common.ShowSystemMessage();
		}

		public override void OnUpdate()
		{
			// The HP, MP and EXP values and the combat objects are turned off every frame for as
			// long as the step runs.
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
			// A refusal for any other page is ignored, because both the quest index and the sub
			// index must match this task.
			if(this.task.Quest.QuestIndex != page.Task.QuestIndex) {
				return;
			}

			if(this.task.SubIndex != page.Task.SubIndex) {
				return;
			}
			
			// With no channel, no skip request is sent and skipPending stays false.
			if(null == Logic.Static.Entity.Channel) {
				return;
			}

			this.skipPending = true;
			Common.QA_TutorialSkip(this.skip.Index.Value);
		}

		public override void OnSelectAccept(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSelectComplete(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
			// Asserts that the reply is for this step's own skip entry, compared by reference.
			Swift.Infra.Trace.Assert((object)this.skip == (object)flyweight);

			this.skipPending = false;
		}

		public override void OnContactNPC()
		{
		}

		private IEnumerator SelfTalk()
		{
			// The letterbox appears 1.5 seconds after entry, and the dialog 2.5 seconds after
			// entry.
			yield return new WaitForSeconds(1.5f);

			Common.ShowLetterBox();

			yield return new WaitForSeconds(1f);
			
			Common.TalkSelf(false);
		}

	}

}//namespace
