namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap02
{
	using System.Collections;
	using UnityEngine;

	/// <summary>
	///  N02
	///  링크 스킬 익히기
	///  링크 스킬에 대해 알아보자
	///  카메라 이동
	/// </summary>
	public class N02_Camera : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy1;
		private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy2;

		private bool triggerCameraFocus;

		public N02_Camera()
		{ }

		// Build
		public override bool Build()
		{
			task = Common.FindTask("TutorialCygnus04", 1); // 링크 스킬 익히기
			if (null == task) { return false; }

			world = Common.FindWorld("Empressroad_32Fitnesscenter_0");
			if (null == world) { return false; }

			dummy1 = Common.FindDummy("Empressroad_Kimu_01");
			if (null == dummy1) { return false; }

			dummy2 = Common.FindDummy("Empressroad_Kimu_02");
			if (null == dummy2) { return false; }

			return true;
		}

		// IsActive
		public override bool IsActive()
		{
			// 지름신의 숲 2 맵//
			if (false == Common.CheckWorld(world)) { return false; }

			// 진행가능한 퀘일때//
			if (false == Common.CheckQuestProcess(task)) { return false; }

			return true;
		}

		// IsComplete
		public override bool IsComplete()
		{
			if (false == Common.CheckRaceType(Common.Cygnus)) { return true; }

			// 퀘스트 완료되어있으면 넘어감//
			if (Common.CheckQuestPass(task)) { return true; }

			// 다음 태스크 완료 시 넘어감//
			if (Common.CheckQuestComplete(task.NextTask)) { return true; }

			return false;
		}

		// OnEntry
		public override void OnEntry()
		{
			// 주요 UI 가리기 //
			Common.HideMainUI();

			// 입력 금지 //
			Common.LockInput();

			// This is reset on every entry, so re-entering the step plays the camera scene again.
			triggerCameraFocus = false;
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

			// 카메라 연출 시작 //
			if (false == triggerCameraFocus)
			{
				NGameObject.NObject.NField.Agent agent1 = Common.GetAgent(dummy1);
				NGameObject.NObject.NField.Agent agent2 = Common.GetAgent(dummy2);
				// The camera scene waits until both dummy agents exist. Until then OnUpdate keeps
				// polling.
				if (null != agent1 && null != agent2) 
				{
					Common.StartCoroutine(CameraFocus());
				}
			}
		}

		private IEnumerator CameraFocus()
		{
			// The flag is set inside the coroutine on its first run, which happens during
			// StartCoroutine, so the next frame will not start a second one.
			triggerCameraFocus = true;

			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NObject.NField.Agent npcAgent1 = Common.GetAgent(dummy1);
			NGameObject.NObject.NField.Agent npcAgent2 = Common.GetAgent(dummy2);
			// The agents are fetched again because they could have despawned since OnUpdate
			// checked them. If either one is gone, the scene ends without accepting the quest.
			if (npcAgent1 != null && npcAgent2 != null)
			{
				Common.HideAgent(npcAgent1.LogicAgent, 0.7f);
				// 카메라 포커싱 //
				yield return new WaitForSeconds(1f);
				Common.SetCameraFocus(npcAgent2.LogicAgent);
				// 2초후 self 로 포커싱 설정 //
				yield return new WaitForSeconds(2f);
				Common.SetCameraFocusSelf();
				// 1초후 다음퀘스트 접수 //
				yield return new WaitForSeconds(1f);
				// About four seconds after it starts (1 s, then 2 s, then 1 s), the quest task is
				// advanced. This drives task.NextTask forward and ends this step.
				Common.QA_Tutorial(task, 0);
			}
		}
	};
};
