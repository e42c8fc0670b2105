/*
 * A tutorial step that is active in its world once step 2 of TutorialCygnus06 is complete. It
 * shows a set of main UI parts and opens the self-talk dialog after one second. It finishes when
 * the task passes, but not while a reward popup is open; a character that is not Cygnus finishes
 * at once. ShowSuccess runs on exit. Unlike N08_Self, input is not locked here.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap02 {

	using NGameObject.NObject;
	using UnityEngine;
	using System.Collections;

	public class N11_Self : State {

		Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		public N11_Self()
		{
		}

		public override bool Build()
		{
			this.task = Common.FindTask("TutorialCygnus06", 2);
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
			// The whole main UI is hidden first, and then only the listed parts are shown again.
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIJump();
			Common.ShowMainUIAttack();
			Common.ShowMainUISkill();
			Common.ShowMainUIMenuBag();
			Common.ShowMainUIMenuSkill();
			Common.ShowMainUIPotion();
			
			Common.StartCoroutine(this.SelfTalk());
		}

		public override void OnExit()
		{
			// ShowSuccess is called on exit with no condition.
			Common.ShowSuccess();
		}

		public override void OnUpdate()
		{
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			// Besides the icon and the close button, the vertical menu is also hidden every frame.
			Common.HideMainUIMenuVertical();
		}

		private IEnumerator SelfTalk()
		{
			yield return new WaitForSeconds(1);
			Common.TalkSelf(false);
		}
	}

}//namespace
