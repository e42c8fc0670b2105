/*
 * A tutorial step that becomes active in its world once step 3 of TutorialCygnus05 is complete. On
 * entry it hides the main UI, locks input and opens the self-talk dialog after one second. It
 * finishes when the task passes, but not while a quest reward popup is open. For a character that
 * is not Cygnus it finishes at once.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap02 {

	using NGameObject.NObject;
	using UnityEngine;
	using System.Collections;

	public class N08_Self : State {

		Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		public N08_Self()
		{
		}

		/// <summary>
		/// Resolves the task and world once. A false return means one of the lookups failed and the
		/// step cannot be used.
		/// </summary>
		public override bool Build()
		{
			this.task = Common.FindTask("TutorialCygnus05", 3);
			if (this.task == null) {
				return false;
			}

			this.world = Common.FindWorld("Empressroad_32Fitnesscenter_0");
			if (this.world == null) {
				return false;
			}

			return true;
		}

		public override bool IsActive()
		{
			if(false == Common.CheckWorld(this.world)) {
				return false;
			}

			if(false == Common.CheckQuestComplete(this.task)) {
				return false;
			}

			return true;
		}

		public override bool IsComplete()
		{
			if(false == Common.CheckRaceType(Common.Cygnus))
			{
				return true;
			}

			if (true == Common.CheckActiveQuestRewardPopup()) {
				return false;
			}

			if(true == Common.CheckQuestPass(this.task)) {
				return true;
			}

			return false;
		}

		public override void OnEntry()
		{
			Common.HideMainUI();
			// Input stays locked from here until OnExit unlocks it.
			Common.LockInput();

			Common.StartCoroutine(this.SelfTalk());
		}

		public override void OnExit()
		{
			Common.UnlockInput();
		}

		public override void OnUpdate()
		{
			// Called every frame, so these elements stay hidden for as long as the step runs.
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
		}

		private IEnumerator SelfTalk()
		{
			yield return new WaitForSeconds(1f);
			Common.TalkSelf(false);
		}
	}

}//namespace
