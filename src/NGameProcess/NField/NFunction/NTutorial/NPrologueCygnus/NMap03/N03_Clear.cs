/*
 * The last Cygnus prologue step. It is active in either of two worlds while step 1 of
 * TutorialCygnus09 has started. On entry it hides the UI, locks input and sends CQ_Self for the
 * task one second later. It finishes when the task passes. OnExit restores the main UI, quest
 * icons and system messages, runs the attendance and package popups, and closes the tutorial.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap03 {

	using NGameObject.NObject;
	using UnityEngine;
	using System.Collections;

	public class N03_Clear : State {

		Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight skipWorld;

		bool trigger;

		public N03_Clear()
		{
		}

		public override bool Build()
		{
			this.task = Common.FindTask("TutorialCygnus09", 1);
			if (this.task == null) {
				return false;
			}

			this.world = Common.FindWorld("Empressroad_32Fitnesscenter_0");
			if (this.world == null) {
				return false;
			}

			this.skipWorld = Common.FindWorld("Empressroad_31Forestofbeginning_0");
			if(null == this.skipWorld) {
				return false;
			}

			return true;
		}

		public override bool IsActive()
		{
			bool worldMatch = Common.CheckWorld(this.world);
			bool skipWorldMatch = Common.CheckWorld(this.skipWorld);

			if(false == worldMatch && false == skipWorldMatch) {
				return false;
			}

			if(false == Common.CheckQuestStart(this.task)) {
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
			
			if(true == Common.CheckQuestPass(this.task)) {
				return true;
			}

			return false;
		}

		public override void OnEntry()
		{
			Common.HideMainUI();
			Common.HideAllWarp();
			Common.LockInput();

			Common.StartCoroutine(this.Warp());
		}

		public override void OnExit()
		{
			Common.UnlockInput();
			Common.ShowMainUI();

			Common.RefreshAllQuestIcon();
			Common.SetActiveQuestAlarm();

			Common.DeleteAllEffect();

			Common.ShowSystemMessage();

			// The attendance and package updates run after the UI is restored, and Tutorial.Close
			// is called last.
			AttendentMonth.NewOpen(false);
			AttendanceNewSemester.Open(false);
			AttendentNew.Open(false);
			NGameProcess.NStatic.NFunction.EventPackage.Update();
			NGameProcess.NStatic.NFunction.FirstPackagePopup.Update(true);
			NGameProcess.NField.NFunction.Tutorial.Close();
		}

		public override void OnUpdate()
		{
			Common.HideSelfQuestIcon();
			Common.HideAllQuestIcon();
			Common.HideQuestDialogCloseButton();
		}

		private IEnumerator Warp()
		{
			yield return new WaitForSeconds(1f);
			// The self request goes out one second after entry. IsComplete then waits for the task
			// to pass.
			Common.CQ_Self(this.task);
		}
	}

}//namespace
