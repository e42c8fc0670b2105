/*
 * Guides the player from the front yard to a warp gate and into another world. The step activates
 * once TutorialEvan04 step 2 is complete in the front yard. It shows the warps and a row of
 * arrows, and OnUpdate swaps the notify text as the player enters or leaves a warp gate. Once the
 * world is no longer the front yard, CQ_Self is sent on each update. The step completes when the
 * task is passed and that world change holds.
 */
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NStatic;
using Logic.NTable.NFlyweight.NWorld;
using NGameObject.NObject;
using Page = ClientLogic.Table.NXml.Quest.Task.Page;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap01
{
	internal class N09_Warp : State
	{
		private Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld;
		private Dummy.BinaryFlyweight npcUtah;
		/// <summary>
		/// True while the use-warp text is showing, so each entry into a gate shows that text once
		/// and each exit switches back to the move text.
		/// </summary>
		private bool triggerWarpNotify;

		public override bool Build()
		{
			task = Common.FindTask("TutorialEvan04", 2);
			if (task == null)
			{
				return false;
			}
			fromWorld = Common.FindWorld("Farmstreet_21FrontYard_0");
			if (fromWorld == null)
			{
				return false;
			}
			toWorld = Common.FindWorld("Farmstreet_22FarmForestTrail_0");
			if (toWorld == null)
			{
				return false;
			}
			npcUtah = Common.FindDummy("Tuto_Utah_01");
			if (npcUtah == null)
			{
				return false;
			}
			return true;
		}

		public override bool IsActive()
		{
			if (!Common.CheckWorld(fromWorld))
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
			if (!Common.CheckRaceType(Common.Evan))
			{
				return true;
			}
			// Both conditions are needed: a passed task alone does not end the step while the
			// player is still in the front yard.
			if (Common.CheckQuestPass(task) && !Common.CheckWorld(fromWorld))
			{
				return true;
			}
			return false;
		}

		public override void OnEntry()
		{
			Common.HideSystemMessage();
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIController();
			Common.ShowAllWarp();
			// Twelve arrows at y 350 and angle 90, stepping x down by 200 from 2700 to 500.
			Common.CreateArrow(2700f, 350f, 90f);
			Common.CreateArrow(2500f, 350f, 90f);
			Common.CreateArrow(2300f, 350f, 90f);
			Common.CreateArrow(2100f, 350f, 90f);
			Common.CreateArrow(1900f, 350f, 90f);
			Common.CreateArrow(1700f, 350f, 90f);
			Common.CreateArrow(1500f, 350f, 90f);
			Common.CreateArrow(1300f, 350f, 90f);
			Common.CreateArrow(1100f, 350f, 90f);
			Common.CreateArrow(900f, 350f, 90f);
			Common.CreateArrow(700f, 350f, 90f);
			Common.CreateArrow(500f, 350f, 90f);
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
			Common.ShowHpValue(false);
			Common.ShowMpValue(false);
			Common.ShowExpValue(false);
			Common.ShowCombatObject(false);
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideSystemMessage();
			Common.UpdateArrowVisible(false);
			Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.PC.warpgate)
			{
				if (!triggerWarpNotify)
				{
					triggerWarpNotify = true;
					Common.NotifySimpleText("UITutorialUI_UseWarp");
				}
				// In the band where CheckPositionX passes for 328 but not for 340, the arrows are
				// removed, focus moves to the up button, the character is set standing and input
				// is locked. These calls repeat on every update while the band holds.
				if (Common.CheckPositionX(328f) && !Common.CheckPositionX(340f))
				{
					Common.DeleteAllArrow();
					Common.CaptureFocus2(field.MainInterface.Control.ControlContainer.UpButton);
					Common.SetStand();
					Common.LockInput();
				}
			}
			else if (triggerWarpNotify)
			{
				triggerWarpNotify = false;
				Common.NotifySimpleText("UITutorialUI_MoveToWarp");
			}
			// Outside fromWorld, CQ_Self is sent on every update until IsComplete ends the step.
			if (!Common.CheckWorld(fromWorld))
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

		public override void OnSkipTutorial(TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}
	}
}
