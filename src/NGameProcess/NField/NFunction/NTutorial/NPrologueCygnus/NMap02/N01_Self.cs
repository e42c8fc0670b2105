namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap02
{
	using System.Collections;
	using UnityEngine;

	/// <summary>
	///  N01
	///  링크 스킬 익히기
	///  링크 스킬에 대해 알아보자
	///  혼잣말 대사
	/// </summary>
	public class N01_Self : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;

		private bool triggerSelfTalk;
		private bool triggerCameraMoveDone;

		public N01_Self()
		{ }

		// Build
		public override bool Build()
		{
			task = Common.FindTask("TutorialCygnus04", 1); // 링크 스킬 익히기
			if (null == task) { return false; }

			world = Common.FindWorld("Empressroad_32Fitnesscenter_0");
			if (null == world) { return false; }

			dummy = Common.FindDummy("Empressroad_Kimu_01");
			if (null == dummy) { return false; }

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
			// 대사 //
			if (false == triggerSelfTalk)
			{
				// The talk waits until the dummy's agent has spawned; until then the check repeats
				// each frame.
				NGameObject.NObject.NField.Agent agent = Common.GetAgent(dummy);
				if (null != agent)
				{
					// The flag is set before the coroutine starts, so the talk starts only once
					// even though OnUpdate runs every frame.
					triggerSelfTalk = true;
					Common.StartCoroutine(SelfTalk());
				}
			}

			// Hide Miscellaneous //
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
		}

		// 퀘스트 대사 넘김 버튼
		public override void OnSelectAccept(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}

		// 대사
		private IEnumerator SelfTalk()
		{
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;

			// The one second delay lets the map settle before the self talk opens.
			yield return new WaitForSeconds(1f);
			Common.TalkSelf(true);
		}
	};
};
