namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap02
{
	using System.Collections;
	using UnityEngine;

	/// <summary>
	///  N05
	///  아이템을 사용해보자
	///  아이템의 종류
	/// </summary>
	public class N05_Self : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		public N05_Self()
		{ }

		// Build
		public override bool Build()
		{
			task = Common.FindTask("TutorialCygnus05", 1); // 아이템 종류
			if (null == task) { return false; }

			world = Common.FindWorld("Empressroad_32Fitnesscenter_0");
			if (null == world) { return false; }

			return true;
		}

		// IsActive
		public override bool IsActive()
		{
			// 지름신의 숲 2 맵//
			if (false == Common.CheckWorld(world)) { return false; }

			// 퀘스트 시작 가능한지//
			if (false == Common.CheckQuestStart(task)) { return false; }

			return true;
		}

		// IsComplete
		public override bool IsComplete()
		{
			if (false == Common.CheckRaceType(Common.Cygnus)) { return true; }

			// 퀘스트 완료되어있으면 넘어감//
			if (Common.CheckQuestPass(task)) { return true; }

			// 퀘스트 진행중일 때 넘김//
			if (Common.CheckQuestProcess(task)) { return true; }

			return false;
		}

		// OnEntry
		public override void OnEntry()
		{
			// 주요 UI 가리기 //
			Common.HideMainUI();

			// 입력 금지 //
			Common.LockInput();

			// 연출 시작 //
			Common.StartCoroutine(SelfTalk());
		}

		// OnExit
		public override void OnExit()
		{
			// 입력 다시 허용 //
			Common.UnlockInput();
		}

		// OnUpdate
		public override void OnUpdate()
		{
			// Hide Miscellaneous //
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
		}

		// 연출
		private IEnumerator SelfTalk()
		{
			yield return new WaitForSeconds(1f);
			Common.TalkSelf(false);
		}
	};
};
