namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap01
{
	using UnityEngine;

	/// <summary>
	///  N09
	///  지름신의 숲
	///  간단한 조작법을 배워보자
	/// </summary>
	class N09_Warp : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskNext;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld;
		private Logic.NTable.NFlyweight.NWorld.Place.Flyweight place;

		private bool triggerWarpNotify;
		private bool triggerFocus;
		private bool triggerTaskSend;

		public N09_Warp()
		{ }

		// Build
		public override bool Build()
		{
			task = Common.FindTask("TutorialCygnus03", 1); // 조작법 배워보기
			if (null == task) { return false; }

			taskNext = Common.FindTask("TutorialCygnus04", 1); // 링크 스킬 익히기
			if (null == taskNext) { return false; }

			fromWorld = Common.FindWorld("Empressroad_31Forestofbeginning_0");
			if (null == fromWorld) { return false; }

			toWorld = Common.FindWorld("Empressroad_32Fitnesscenter_0");
			if (null == toWorld) { return false; }

			place = Common.FindPlace("Empressroad_32Fitnesscenter_0_Start1");
			if (null == place) { return false; }

			return true;
		}

		// IsActive
		public override bool IsActive()
		{
			// 지름신의 숲 1 맵//
			if (false == Common.CheckWorld(fromWorld)) { return false; }

			// 다음 퀘스트를 받았으면 넘어간다.
			if (Common.CheckQuestHistory(taskNext)) { return false; }

			// 조작법 배워보기 퀘스트를 완료했을 때//
			if (false == Common.CheckQuestPass(task)) { return false; }

			return true;
		}

		// IsComplete
		public override bool IsComplete()
		{
			// Any race other than Cygnus counts as finished at once, so this step never runs for
			// other races.
			if (false == Common.CheckRaceType(Common.Cygnus)) { return true; }

			// 퀘스트는 완료되었는데 지름신의 숲 2 맵으로 갔을때//
			if (Common.CheckQuestPass(task) && false == Common.CheckWorld(fromWorld)) { return true; }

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

			Common.ShowAllWarp();

			// 화살표 생성 & 설명 //
			Common.CreateArrow(550, 300, 90);
			Common.NotifySimpleText("UITutorialUI_MoveToWarp");
		}

		// OnExit
		public override void OnExit()
		{
			// 화살표 & 설명 삭제 //
			Common.DeleteAllArrow();
			Common.ClearNotify();
			// 입력 다시 허용 //
			Common.UnlockInput();
			// Focus captured in OnUpdate must be dropped here as well, otherwise the highlight
			// outlives the step.
			Common.ReleaseAllFocus2(false);
		}

		// OnUpdate
		public override void OnUpdate()
		{
			// 화살표 위치 업데이트 //
			Common.UpdateArrowVisible(true);

			// Hide Miscellaneous //
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();

			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;

			// 워프 위에 있을 때 //
			if (null != scene.PC.warpgate)
			{
				// The hint is swapped once on stepping onto the warp. It is swapped back in the
				// else branch, so stepping off and on again repeats it.
				if (false == triggerWarpNotify)
				{
					triggerWarpNotify = true;
					Common.NotifySimpleText("UITutorialUI_UseWarp");
				}

				// Only a narrow band of x positions, 425 up to 445, stops the player; elsewhere on
				// the warp they can still move freely.
				if (Common.CheckPositionX(425f) && false == Common.CheckPositionX(445f))
				{
					if (false == triggerFocus)
					{
						triggerFocus = true;
						Common.CaptureFocus2(scene.MainInterface.Control.ControlContainer.UpButton, false, false);
					}

					// Standing and locking input every frame while in the band keeps the player
					// parked over the warp, so the highlighted Up button is the only way on.
					Common.SetStand();//스탠드 상태 강제//
					Common.LockInput();//입력 금지//
				}
			}
			else //돌아오면 해제//
			{
				// Leaving the warp restores the move hint and focus. Input stays locked until
				// OnExit, once the band has locked it.
				if (triggerWarpNotify)
				{
					triggerWarpNotify = false;
					Common.NotifySimpleText("UITutorialUI_MoveToWarp");
				}

				if (triggerFocus)
				{
					triggerFocus = false;
					Common.ReleaseAllFocus2(false);
				}
			}
		}
	};
};
