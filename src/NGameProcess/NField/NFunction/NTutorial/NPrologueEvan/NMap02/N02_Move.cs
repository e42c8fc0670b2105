/*
 * Guides the player out of Farmstreet_22FarmForestTrail_0 once task TutorialEvan05 part 2 is
 * complete. The state ends when that task is passed and the player is no longer in that world.
 * OnEntry shows only the status, controller and jump parts of the main UI, plus the warps.
 * OnUpdate reads the terrain index and X-position tests for the player's spot and draws that
 * spot's hint: arrows, a navigation arrow, button focus and a notice text. Six trigger flags stop
 * a hint from being rebuilt every frame. ReleaseTerrain clears all the flags and the previous
 * visuals before each new hint, so moving to another spot redraws its hint once.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap02
{
	internal class N02_Move : State
	{
		Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld;
		Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld;
		Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight npcGustav;
		
		/// <summary>
		/// One flag per hint. A flag is set when its hint is drawn and cleared by ReleaseTerrain
		/// when any hint is drawn, so returning to an earlier spot shows its hint again.
		/// </summary>
		bool triggerStep1;
		bool triggerStep21;
		bool triggerStep22;
		bool triggerStep3;
		bool triggerStep4;
		bool triggerSelfTalk;
		
		public N02_Move()
		{
		}
		
		public override bool Build()
		{
			task = Common.FindTask("TutorialEvan05", 2);
			if (task == null) { return false; }
			
			fromWorld = Common.FindWorld("Farmstreet_22FarmForestTrail_0");
			if (fromWorld == null) { return false; }
			
			toWorld = Common.FindWorld("Farmstreet_23LostForest_0");
			if (toWorld == null) { return false; }
			
			npcGustav = Common.FindDummy("Tuto_Gustav_01");
			if (npcGustav == null) { return false; }
			
			return true;
		}
		
		public override bool IsActive()
		{
			if (!Common.CheckWorld(fromWorld)) { return false; }
			if (!Common.CheckQuestComplete(task)) { return false; }

			return true;
		}
		
		public override bool IsComplete()
		{
			if (!Common.CheckRaceType(Common.Evan)) { return true; }
			
			// Passing the task is not enough on its own; the player must also have left fromWorld.
			if (Common.CheckQuestPass(task) && !Common.CheckWorld(fromWorld)) { return true; }
			
			return false;
		}
		
		public override void OnEntry()
		{
			Common.HideMainUI();
			
			Common.ShowMainUIStatus();
			Common.ShowMainUIController();
			Common.ShowMainUIJump();

			Common.ShowAllWarp();
		}
		
		public override void OnExit()
		{
			// Removes whatever the last hint left behind; the trigger flags are not reset here.
			Common.DeleteAllEffect();
			Common.DeleteAllArrow();
			Common.ReleaseAllFocus2(false);
			Common.ClearNotify();
			Common.ShowSystemMessage();
		}
		
		public override void OnUpdate()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Nothing runs until the field and its main interface exist, because the hints below
			// capture focus on its jump, up and down buttons.
			if (null == field || null == (field.MainInterface))
			{
				return;
			}
			
			NGameObject.NControl.MainInterface obj = field.MainInterface.Control;
			if (null == obj)
			{
				return;
			}
			
			Common.ShowHpValue(false);
			Common.ShowMpValue(false);
			Common.ShowExpValue(false);
			Common.ShowCombatObject(false);
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideSystemMessage();
			
			Common.UpdateArrowVisible(true);
			
			// step 1
			if (Common.CheckTerrain(0))
			{
				// This test is the exact complement of the one below, so on terrain 0 only one of
				// the two hints applies in any frame. For example, CheckPositionX(920) false gives
				// the arrow hint, while CheckPositionX(920) true with CheckPositionX(936) false
				// gives the rope-jump hint.
				if (!Common.CheckPositionX(920.0f) || Common.CheckPositionX(936.0f))
				{
					if (!triggerStep1)
					{
						ReleaseTerrain();
						triggerStep1 = true;
						
						// All arrows sit at y 350. Four at angle 270 run from x 800 down to 290 in
						// steps of 170, and five at angle 90 run from x 1100 to 1820 in steps of
						// 180; the navigation arrow at x 928 lies between the two groups.
						Common.CreateArrow(800, 350, 270);
						Common.CreateArrow(630, 350, 270);
						Common.CreateArrow(460, 350, 270);
						Common.CreateArrow(290, 350, 270);
						
						Common.CreateArrow(1100, 350, 90);
						Common.CreateArrow(1280, 350, 90);
						Common.CreateArrow(1460, 350, 90);
						Common.CreateArrow(1640, 350, 90);
						Common.CreateArrow(1820, 350, 90);
						Common.UpdateArrowVisible(true);
						
						Common.CreateNaviArrow(928, 350, 0);
						
						Common.NotifySimpleText("UITutorialUI_MoveToArrowRope");
					}
				}
				
				if (!Common.CheckPositionX(936.0f) && Common.CheckPositionX(920.0f))
				{
					if (!triggerStep21)
					{
						ReleaseTerrain();
						triggerStep21 = true;
						
						// Pending presses are cleared and the character is set standing before the
						// jump button is focused.
						Common.ClearPressed();
						Common.SetStand();
						
						Common.CreateArrow(860, 350, 0);
						Common.CreateArrow(860, 475, 0);
						Common.CreateArrow(860, 600, 0);
						Common.UpdateArrowVisible(true);
						
						// The rope effects play in a coroutine while the jump button focus and the
						// notice are set up in this same frame.
						Common.StartCoroutine(RopeEffect());
						Common.CaptureFocus2(obj.ControlContainer.JumpButton, false, false);
						
						Common.NotifySimpleText("UITutorialUI_MoveToRopeJump");
					}
				}
			}
			
			// step 22
			if (Common.CheckTerrain(3))
			{
				// Terrain 3 gives the up-button hint, using the same three vertical arrows at x
				// 860 as the rope-jump hint.
				if (!triggerStep22)
				{
					ReleaseTerrain();
					triggerStep22 = true;
					
					Common.ClearPressed();
					
					Common.CreateArrow(860, 350, 0);
					Common.CreateArrow(860, 475, 0);
					Common.CreateArrow(860, 600, 0);
					Common.UpdateArrowVisible(true);
					
					Common.CaptureFocus2(obj.ControlContainer.UpButton, false, false);
					
					Common.NotifySimpleText("UITutorialUI_MoveToRopeUp");
				}
			}
			
			// step 3
			if (Common.CheckTerrain(1))
			{
				// Terrain 1 uses the same pair test. CheckPositionX(1550) true with
				// CheckPositionX(1582) false gives the down-jump hint (flag triggerStep4); any
				// other X gives the arrow hint toward the navigation arrow at x 1550 (flag
				// triggerStep3).
				if (!Common.CheckPositionX(1582.0f) && Common.CheckPositionX(1550.0f))
				{
					if (!triggerStep4)
					{
						ReleaseTerrain();
						triggerStep4 = true;
						
						Common.ClearPressed();
						Common.SetStand();
						
						// Down is focused first, then jump; the two calls differ only in their
						// third argument.
						Common.CaptureFocus2(obj.ControlContainer.DownButton, false, true);
						Common.CaptureFocus2(obj.ControlContainer.JumpButton, false, false);
						
						Common.NotifySimpleText("UITutorialUI_DownJump");
					}
				}
				else
				{
					if (!triggerStep3)
					{
						ReleaseTerrain();
						triggerStep3 = true;
						
						Common.CreateArrow(950, 840, 270);
						Common.CreateArrow(1110, 920, 270);
						Common.CreateArrow(1270, 920, 270);
						Common.CreateArrow(1430, 920, 270);
						Common.UpdateArrowVisible(true);
						
						Common.CreateNaviArrow(1550, 880, 0);
						
						Common.NotifySimpleText("UITutorialUI_MoveToArrow");
					}
				}
			}
			
			// step 4
			if (Common.CheckTerrain(2))
			{
				// Terrain 2 only starts the self-talk, after a 0.2 s delay. ReleaseTerrain first
				// removes any remaining hint and unlocks input.
				if (!triggerSelfTalk)
				{
					ReleaseTerrain();
					triggerSelfTalk = true;
					
					Common.StartCoroutine(SelfTalk());
				}
			}
		}
		
		public override void OnWait()
		{
		}
		
		public override void OnSelectNext(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}
		
		public override void OnSelectRefuse(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}
		
		public override void OnSelectAccept(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}
		
		public override void OnSelectComplete(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
		}
		
		public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}
		
		public override void OnContactNPC()
		{
		}
		
		void ReleaseTerrain()
		{
			triggerStep1 = false;
			triggerStep21 = false;
			triggerStep22 = false;
			triggerStep3 = false;
			triggerStep4 = false;
			triggerSelfTalk = false;
			
			Common.DeleteAllEffect();
			Common.DeleteAllArrow();
			Common.ReleaseAllFocus2(false);
			Common.ClearNotify();
			Common.UnlockInput();
		}
		
		private System.Collections.IEnumerator RopeEffect()
		{
			// A tag-out effect appears at (925, 500). After 0.5 s, six rope effects follow at x
			// 925, stacked from y 650 down to 300 in steps of 70.
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOut", 925, 500);
			Common.PlaySound("Sound/UI/Eff_T_RopeStart");
			yield return new UnityEngine.WaitForSeconds(0.5f);
			
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 925, 650);
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 925, 580);
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 925, 510);
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 925, 440);
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 925, 370);
			Common.CreateEffect("Tutorial/UI_Quest/Eff_TagOutRope", 925, 300);
			Common.PlaySound("Sound/UI/Eff_T_RopeShine");
		}
		
		private System.Collections.IEnumerator SelfTalk()
		{
			yield return new UnityEngine.WaitForSeconds(0.2f);
			Common.TalkSelf(true);
		}
	}
}
