/*
 * Guides the player in the second map down the arrow path to the rope, onto it with a jump, and up
 * it, then plays a short self-talk. OnEntry hides most of the main UI and lays out nine arrows.
 * OnUpdate runs every frame and reads terrain and X position, and trigger flags keep each one-time
 * action from repeating. The state is active while the task can be completed. It ends for
 * non-Cygnus characters, once the task is passed, or once the next task is complete. OnExit
 * removes arrows, effects and focus and shows the success effect.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap02
{
	using System.Collections;
	using UnityEngine;

	/// <summary>
	///  N04
	///  링크 스킬 익히기
	///  링크 스킬에 대해 알아보자
	///  밧줄 올라가기
	/// </summary>
	public class N04_MoveUp : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		/// <summary>
		/// Set when the player enters the band between 990 and 1000 in front of the rope. It is
		/// cleared on leaving that band or on reaching terrain 9, so the jump-button focus is
		/// captured once per visit.
		/// </summary>
		private bool triggerFocusUp;
		private bool triggerSelfTalk;
		/// <summary>
		/// Never reset, so the rope effect plays only once per state instance even if the player
		/// walks away and comes back.
		/// </summary>
		private bool triggerEffect;

		/// <summary>
		/// Holds the up arrow shown only while on terrain 9; null means no up arrow exists.
		/// </summary>
		private GameObject verticalArrow;

		public N04_MoveUp()
		{ }

		// Build
		public override bool Build()
		{
			task = Common.FindTask("TutorialCygnus04", 3); // 이동-밧줄 올라가기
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

			// 퀘스트 완료될 때까지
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
			Common.CreateArrow(2000, 300, 90);
			Common.CreateArrow(1800, 300, 90);
			Common.CreateArrow(1600, 300, 90);
			Common.CreateArrow(1400, 350, 65);
			Common.CreateArrow(1250, 400, 90);
			Common.CreateArrow(1100, 400, 90);
			Common.CreateArrow(800, 400, 270);
			Common.CreateArrow(600, 400, 270);
			Common.CreateArrow(400, 400, 270);
			// 화살표 위치 업데이트 //
			Common.UpdateArrowVisible(true);
		}

		// OnExit
		public override void OnExit()
		{
			// 화살표 삭제 //
			Common.ClearNotify();
			Common.DeleteAllArrow();
			Common.DeleteAllEffect();
			// 포커스 해제 //
			Common.ReleaseAllFocus2(false);
			// Success 연출 //
			Common.ShowSuccess();
		}

		// OnUpdate
		public override void OnUpdate()
		{
			// Hide Miscellaneous //
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();

			// 터레인 체크 //
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NControl.MainInterface main = scene.MainInterface.Control;
			// 해당 터레인 에만
			if (Common.CheckTerrain(2) || Common.CheckTerrain(3))
			{
				// 밧줄 앞에 도착 //
				if (Common.CheckPositionX(990) && false == Common.CheckPositionX(1000))
				{
					// 화살표지 버튼 클릭 설명 //
					if (false == triggerFocusUp)
					{
						// The band is 10 units wide: CheckPositionX(990) must hold while
						// CheckPositionX(1000) must not.
						triggerFocusUp = true;
						if (false == triggerEffect)
						{
							triggerEffect = true;
							Common.StartCoroutine(RopeEffect());
						}
						Common.CaptureFocus2(main.ControlContainer.JumpButton, false, false);
						Common.NotifySimpleText("UITutorialUI_MoveToRopeJump");
						Common.SetStand();
						// Input is locked only after the character is forced to stand, which stops
						// it inside the band.
						Common.LockInput();//멈추고 막기//
						Common.ClearPressed();
					}
				}
				else
				{
					// This runs whenever the player is outside the band, so the arrows and text
					// are re-applied every frame rather than once.
					if (Common.CheckPositionX(1000))
					{
						Common.UpdateArrowVisible(true);
						Common.NotifySimpleText("UITutorialUI_MoveToArrow");
					}

					// Past 900 on the side away from 1000, the arrows are hidden but the
					// move-to-arrow text is still shown.
					if (false == Common.CheckPositionX(900))
					{
						Common.UpdateArrowVisible(false);
						Common.NotifySimpleText("UITutorialUI_MoveToArrow");
					}

					if (triggerFocusUp)
					{
						triggerFocusUp = false;
						Common.ReleaseAllFocus2(false);
					}
				}
			}

			// Terrain 9 gets a single up arrow, created when verticalArrow is null and kept until
			// the player leaves that terrain.
			if (Common.CheckTerrain(9))
			{
				Common.UpdateArrowVisible(true);
				// 해당 터레인 에만
				if (null == verticalArrow)
				{
					// Clears the jump focus from the rope band so that only the up-button focus
					// stays.
					if (triggerFocusUp)
					{
						triggerFocusUp = false;
						Common.ReleaseAllFocus2(false);
					}
					// 위쪽 화살표지 생성 //
					verticalArrow = Common.CreateArrow(950, 440, 0);
					// 화살표지 버튼 클릭 설명 //
					Common.NotifySimpleText("UITutorialUI_MoveToRopeUp");
					Common.CaptureFocus2(main.ControlContainer.UpButton, false, true);
				}
			}
			else if (null != verticalArrow)
			{
				// 위쪽 화살표 삭제 //
				Common.ReleaseAllFocus2(false);
				// Deleting only this arrow leaves the path arrows from OnEntry in place.
				Common.DeleteArrow(verticalArrow);
				verticalArrow = null;
			}

			// 위 터레인 도착했는지 체크//
			if (Common.CheckTerrain(0) && false == triggerSelfTalk)
			{
				// Terrain 0 starts the self-talk only once, guarded by triggerSelfTalk.
				triggerSelfTalk = true;
				Common.StartCoroutine(SelfTalk());
			}
		}

		// 연출
		private IEnumerator SelfTalk()
		{
			// The guidance is cleared at once and TalkSelf follows 1 second later, so no arrows or
			// focus stay up during the talk.
			Common.ClearNotify();
			Common.ReleaseAllFocus2(false);
			Common.DeleteAllArrow();
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			yield return new WaitForSeconds(1f);
			Common.TalkSelf(false);
		}

		// RopeEffect
		private IEnumerator RopeEffect()
		{
			// Two half-second steps. First a tag effect at (992, 500), then three rope effects at
			// y 550, 480 and 410, 70 apart. All of them are removed by DeleteAllEffect in OnExit.
			yield return new WaitForSeconds(0.5f);
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOut", 992, 500);
			Common.PlaySound("Sound/UI/Eff_T_RopeStart");
			yield return new WaitForSeconds(0.5f);
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 992, 550);
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 992, 480);
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 992, 410);
			Common.PlaySound("Sound/UI/Eff_T_RopeShine");
		}
	};
};
