/*
 * An Evan prologue step that is active in its world once step 2 of TutorialEvan01 is complete. It
 * hides the main UI, locks input and opens the dialog after half a second. Selecting complete
 * starts ExitFx, which hides the letterbox and disables it one second later. The step finishes
 * when the task passes or the next task is complete, or at once for a character that is not Evan.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap01 {

	using NGameObject.NObject;
	using UnityEngine;
	using System.Collections;

	class N02_Self : State {

		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight npcUtah;

		public N02_Self()
		{
		}

		public override bool Build()
		{
			this.task = Common.FindTask("TutorialEvan01", 2);
			if (this.task == null) {
				return false;
			}

			this.world = Common.FindWorld("Farmstreet_21FrontYard_0");
			if (this.world == null) {
				return false;
			}

			this.npcUtah = Common.FindDummy("Tuto_Utah_01");
			if(null == this.npcUtah) {
				return false;
			}

			return true;
		}

		public override bool IsActive()
		{
			if(false == Common.CheckWorld(this.world)) {
				return false;
			}

			if (false == Common.CheckQuestComplete(this.task)) {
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

			if(true == Common.CheckQuestPass(this.task)) {
				return true;
			}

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
			Common.ShowHpValue(false);
			Common.ShowMpValue(false);
			Common.ShowExpValue(false);
			Common.ShowCombatObject(false);

			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideSystemMessage();

			Common.HideAllWarp();
		}

		/// <summary>
		/// These overrides have empty bodies, so waiting, paging, refusing and accepting take no
		/// action in this step.
		/// </summary>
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
		
		/// <summary>
		/// Any complete selection starts ExitFx. Unlike OnSelectRefuse in N01_Self, the page is not
		/// checked against this task.
		/// </summary>
		public override void OnSelectComplete(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
			Common.StartCoroutine(this.ExitFx());
		}

		public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}

		private IEnumerator SelfTalk()
		{
			yield return new WaitForSeconds(0.5f);

			Common.TalkSelf(false);
		}

		private IEnumerator ExitFx()
		{
			// Hides the letterbox, which N01_Self showed with ShowLetterBox, and disables it one
			// second later.
			Common.HideLetterBox();
			yield return new WaitForSeconds(1f);

			Common.DisableLetterBox();
		}



	}

}//namespace
