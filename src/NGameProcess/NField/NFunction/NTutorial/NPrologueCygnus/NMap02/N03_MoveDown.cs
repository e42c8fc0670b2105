namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap02
{
	using UnityEngine;

	/// <summary>
	///  N03
	///  링크 스킬 익히기
	///  링크 스킬에 대해 알아보자
	///  아래로 내려가기
	/// </summary>
	public class N03_MoveDown : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight dummy;

		private bool triggerDummyHide;
		private bool triggerFocusDown;
		private bool triggerTerrain2;

		public N03_MoveDown()
		{ }

		// Build
		public override bool Build()
		{
			task = Common.FindTask("TutorialCygnus04", 2); // 링크를 세팅하자!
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

			// 퀘스트 완료 가능할 때//
			if (false == Common.CheckQuestComplete(task)) { return false; }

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
			// 주요 UI 가리기 & 각 버튼 보여주기 //
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIController();
			Common.ShowMainUIJump();

			// 화살표 생성 & 설명 //
			Common.CreateArrow(1900, 500, 90);
			Common.CreateArrow(1700, 500, 90);
			Common.CreateArrow(1500, 500, 90);
			Common.CreateNaviArrow(1250, 500, 0);
		}

		// OnExit
		public override void OnExit()
		{
			// 화살표 삭제 //
			Common.ClearNotify();
			Common.DeleteAllArrow();
			// 포커스 해제 //
			Common.ReleaseAllFocus2(false);
		}

		// OnUpdate
		public override void OnUpdate()
		{
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();

			// 화살표 위치 업데이트 //
			Common.UpdateArrowVisible(true);

			// 키무 숨기기 //
			if (false == triggerDummyHide)
			{
				NGameObject.NObject.NField.Agent agent = Common.GetAgent(dummy);
				if (null != agent)
				{
					triggerDummyHide = true;
					Common.HideAgent(agent.LogicAgent, 0.7f);
				}
			}

			// 내려왔는지 체크 //
			if (Common.CheckTerrain(1))
			{
				// 아래로 넘어감 //
				if (false == Common.CheckPositionX(1250))
				{
					// 화살표지 버튼 클릭 설명 //
					if (false == triggerFocusDown)
					{
						triggerFocusDown = true;
						NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
						NGameObject.NControl.MainInterface main = scene.MainInterface.Control;
						// Down is captured first and Jump second; the two booleans passed to
						// CaptureFocus2 differ between the two calls.
						Common.CaptureFocus2(main.ControlContainer.DownButton, false, true);
						Common.CaptureFocus2(main.ControlContainer.JumpButton, false, false);
						Common.NotifyDownJump("UITutorialUI_DownJump");
						// Standing and clearing held input stops the player from drifting past the
						// ledge while the prompt shows.
						Common.SetStand();
						Common.ClearPressed();
						Common.DeleteAllArrow();
					}
				}
				else
				{
					if (triggerFocusDown)
					{
						triggerFocusDown = false;
						Common.ReleaseAllFocus2(false);
					}

					Common.NotifySimpleText("UITutorialUI_MoveToArrow");
				}
			}
			else
			{
				// 아래 터레인 도착했는지 체크//
				if (Common.CheckTerrain(2) && false == triggerTerrain2)
				{
					triggerTerrain2 = true;
					Common.CQ_Self(task);
				}
			}
		}
	};
};
