/*
 * A tutorial step that is active in its world while step 1 of TutorialCygnus06 has started. It
 * hides the main UI, locks input and, three seconds later, opens the self-talk dialog. It finishes
 * when the task passes or reaches the process state; a character that is not Cygnus finishes at
 * once.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap02 {

	using NGameObject.NObject;
	using UnityEngine;
	using System.Collections;

	public class N09_Self : State {

		Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		public N09_Self()
		{
		}

		public override bool Build()
		{
			this.task = Common.FindTask("TutorialCygnus06", 1);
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
			if (false == Common.CheckWorld(this.world)) {
				return false;
			}

			if (false == Common.CheckQuestStart(this.task)) {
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

			if (true == Common.CheckQuestPass(this.task)) {
				return true;
			}

			// Reaching the process state ends this step, and that is the same condition
			// N10_OpenSkill.IsActive checks for this task.
			if(true == Common.CheckQuestProcess(this.task)) {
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
		}

		public override void OnUpdate()
		{
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
		}

		private IEnumerator SelfTalk()
		{
			// The delay here is three seconds; the steps around it use one second.
			yield return new WaitForSeconds(3f);
			Common.TalkSelf(false);

		}
	}

}//namespace
