/*
 * Runs one step of a movement tutorial. Once the task is complete in the given world, each frame
 * it re-hides status UI and reacts to the terrain the player stands on by placing arrows, notices
 * and button focus. Build must succeed first, because the other methods use the task and world it
 * looks up without null checks. The trigger flags are shared state that make each terrain's setup
 * run only once per visit. Entering a new terrain calls ReleaseTerrain, which clears every flag
 * and all visuals before the new setup. Standing on terrain 7 reports the task through CQ_Self.
 */
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using UIBase.NComponent;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueAran.NMap01
{
	internal class N03_Move : State
	{
		/// <summary>
		/// Step 3 of TutorialAran01. IsActive requires it to be complete, and IsComplete reads its
		/// NextTask without a null check.
		/// </summary>
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;

		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		/// <summary>
		/// Each terrain flag records that one terrain's arrows and notice were created, so the
		/// per-frame update does not recreate them every frame.
		/// </summary>
		private bool triggerTerrain1;

		private bool triggerTerrain2;

		private bool triggerTerrain3;

		private bool triggerTerrain4;

		/// <summary>
		/// The three focus flags record that button focus was captured for the down-jump, rope-jump
		/// and climb prompts.
		/// </summary>
		private bool triggerFocusDown;

		private bool triggerFocusUp;

		private bool triggerFocusRope;

		/// <summary>
		/// Stops RopeEffect from being started again while the terrain-2 setup repeats.
		/// ReleaseTerrain clears it, so the effect plays again after a reset.
		/// </summary>
		private bool triggerRopeEffect;

		public override bool Build()
		{
			// A false return from either missing lookup leaves the fields null, so the other
			// methods need Build to have returned true.
			task = Common.FindTask("TutorialAran01", 3);
			if (task == null)
			{
				return false;
			}
			world = Common.FindWorld("Rien_21WoundedSoldierCamp_0");
			if (world == null)
			{
				return false;
			}
			return true;
		}

		public override bool IsActive()
		{
			if (!Common.CheckWorld(world))
			{
				return false;
			}
			if (!Common.CheckQuestComplete(task))
			{
				return false;
			}
			return true;
		}

		public override bool IsComplete()
		{
			// Any character that is not Aran completes this step at once. Otherwise the step ends
			// when the task passes or the next task is already complete.
			if (!Common.CheckRaceType(Common.Aran))
			{
				return true;
			}
			if (Common.CheckQuestPass(task))
			{
				return true;
			}
			if (Common.CheckQuestComplete(task.NextTask))
			{
				return true;
			}
			return false;
		}

		public override void OnEntry()
		{
			Common.FakeSuitItemAran();
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIController();
			Common.ShowMainUIJump();
		}

		public override void OnExit()
		{
			Common.DeleteAllEffect();
			Common.DeleteAllArrow();
			Common.ReleaseAllFocus2();
			Common.ClearNotify();
			Common.ShowSystemMessage();
		}

		public override void OnUpdate()
		{
			// These hide and show calls run on every frame, so the hidden state is reapplied on
			// each update instead of being set once.
			Common.FakeLevel(250);
			Common.ShowHpValue(false);
			Common.ShowMpValue(false);
			Common.ShowExpValue(false);
			Common.ShowCombatObject(false);
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideSystemMessage();
			Common.HideAllWarp();

			Common.UpdateArrowVisible(true);

			// single rope
			if (Common.CheckTerrain(5) && !triggerTerrain1)
			{
				// First removes what the previous terrain set up, then sets the flag so this block
				// runs once per visit.
				ReleaseTerrain();
				triggerTerrain1 = true;
				Common.CreateArrow(1307, 450, 90);
				Common.CreateNaviArrow(1118, 500, 0);
				Common.NotifySimpleText("UITutorialUI_MoveToArrow");
			}
			// Terrain 4 repeats terrain 5's arrows and notice, and also watches an X band where
			// the down-jump prompt appears.
			if (Common.CheckTerrain(4))
			{
				if (!triggerTerrain2)
				{
					ReleaseTerrain();
					triggerTerrain2 = true;
					Common.CreateArrow(1307, 450, 90);
					Common.CreateNaviArrow(1118, 500, 0);
					Common.NotifySimpleText("UITutorialUI_MoveToArrow");
				}

				// The band is where CheckPositionX(1128) fails and CheckPositionX(1116) passes.
				// Inside it the arrows are removed, the player is made to stand with pressed input
				// cleared, and focus goes to the down and jump buttons.
				if (!Common.CheckPositionX(1128) && Common.CheckPositionX(1116))
				{
					if (!triggerFocusDown)
					{
						triggerFocusDown = true;
						Common.DeleteAllArrow();
						Common.SetStand();
						Common.ClearPressed();
						Field field = NGameObject.NObject.Static.Instance.Field;
						MainInterface control = field.MainInterface.Control;
						Common.CaptureFocus2(control.ControlContainer.DownButton, false, true);
						Common.CaptureFocus2(control.ControlContainer.JumpButton);
						Common.NotifyDownJump("UITutorialUI_DownJump");
					}
				}
				else if (triggerFocusDown)
				{
					// Leaving the band clears both flags. On the next frame the terrain-4 block
					// calls ReleaseTerrain and recreates its arrows, so the prompt can appear
					// again.
					triggerFocusDown = false;
					triggerTerrain2 = false;
				}
			}

			// double rope
			if (Common.CheckTerrain(2))
			{
				if (!triggerTerrain3)
				{
					ReleaseTerrain();
					triggerTerrain3 = true;
					Common.CreateArrow(985, 380, 90);
					Common.CreateNaviArrow(865, 455, 0);
					Common.NotifySimpleText("UITutorialUI_MoveToArrowRope");

					// RopeEffect has no wait, so it finishes in its first step.
					if (!triggerRopeEffect)
					{
						triggerRopeEffect = true;
						Common.StartCoroutine(RopeEffect());
					}
				}
				// Uses the same band scheme as the down jump, with thresholds 872 and 860. Two
				// arrows at X 815 replace the earlier arrows, and only the jump button gets focus.
				if (!Common.CheckPositionX(872) && Common.CheckPositionX(860))
				{
					if (!triggerFocusUp)
					{
						triggerFocusUp = true;
						Common.DeleteAllArrow();
						Common.CreateArrow(815, 355, 0);
						Common.CreateArrow(815, 455, 0);
						Common.SetStand();
						Common.ClearPressed();
						Field field = NGameObject.NObject.Static.Instance.Field;
						MainInterface control = field.MainInterface.Control;
						Common.CaptureFocus2(control.ControlContainer.JumpButton);
						Common.NotifySimpleText("UITutorialUI_MoveToRopeJump");
					}
				}
				else if (triggerFocusUp)
				{
					// Clearing triggerTerrain3 makes the next frame call ReleaseTerrain, which
					// also clears triggerRopeEffect, so the terrain-2 setup and the rope effect
					// run again.
					triggerTerrain3 = false;
					triggerFocusUp = false;
				}
			}

			// Terrain 9 shows the climb prompt with the same two arrows at X 815 and focus on the
			// up button.
			if (Common.CheckTerrain(9) && !triggerFocusRope)
			{
				ReleaseTerrain();
				triggerFocusRope = true;
				Common.ClearPressed();
				Common.CreateArrow(815, 355, 0);
				Common.CreateArrow(815, 455, 0);
				Field field2 = NGameObject.NObject.Static.Instance.Field;
				MainInterface control2 = field2.MainInterface.Control;
				Common.CaptureFocus2(control2.ControlContainer.UpButton);
				Common.NotifySimpleText("UITutorialUI_MoveToRopeUp");
			}

			// warp
			if (Common.CheckTerrain(6) && !triggerTerrain4)
			{
				// Terrain 6 places three arrows, calls ShowAllWarp and shows the warp notice.
				ReleaseTerrain();
				triggerTerrain4 = true;
				Common.CreateArrow(750, 600, 90);
				Common.CreateArrow(550, 600, 90);
				Common.CreateArrow(450, 400, 90);
				Common.ShowAllWarp();
				Common.NotifySimpleText("UITutorialUI_MoveToArrowWarp");
			}
			// Terrain 7 has no flag, so CQ_Self is called on every frame the player spends there.
			if (Common.CheckTerrain(7))
			{
				Common.CQ_Self(task);
			}
		}

		public override void OnWait()
		{
		}

		public override void OnSelectNext(Page page)
		{
		}

		public override void OnSelectRefuse(Page page)
		{
		}

		public override void OnSelectAccept(Page page)
		{
		}

		public override void OnSelectComplete(Page page)
		{
		}

		public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}

		/// <summary>
		/// Resets all eight flags and removes effects, arrows, focus and notices. Each terrain
		/// block calls it before its own setup so that guidance from an earlier terrain does not
		/// remain on screen.
		/// </summary>
		private void ReleaseTerrain()
		{
			triggerTerrain1 = false;
			triggerTerrain2 = false;
			triggerTerrain3 = false;
			triggerTerrain4 = false;
			triggerFocusDown = false;
			triggerFocusUp = false;
			triggerFocusRope = false;
			triggerRopeEffect = false;
			Common.DeleteAllEffect();
			Common.DeleteAllArrow();
			Common.ReleaseAllFocus2();
			Common.ClearNotify();
		}

		private System.Collections.IEnumerator RopeEffect()
		{
			// Places one tag-out effect and four rope effects at X 865, with the rope effects
			// spaced 70 apart from Y 550 down to 340. No wait comes before yield break, so the
			// whole body runs in the coroutine's first step.
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOut", 865, 500);
			Common.PlaySound("Sound/UI/Eff_T_RopeStart");
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 865, 550);
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 865, 480);
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 865, 410);
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 865, 340);
			Common.PlaySound("Sound/UI/Eff_T_RopeShine");
			yield break;
		}
	}
}
