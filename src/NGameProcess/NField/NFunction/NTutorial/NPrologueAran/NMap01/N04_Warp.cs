/*
 * Guides the player through a warp gate out of Rien_21WoundedSoldierCamp_0. OnEntry shows the
 * warps, three arrows and a notice. OnUpdate then switches the notice and the up-button focus
 * based on whether the player's warpgate reference is set. While that reference is set and the
 * player is inside an X band, the player is made to stand and input is locked on each frame. Once
 * the current world is no longer fromWorld, CQ_Self reports the task, and IsComplete ends the
 * state after the task passes outside that world.
 */
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using NGameObject.NControl;
using NGameObject.NObject;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueAran.NMap01
{
	internal class N04_Warp : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;

		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight taskNext;

		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld;

		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld;

		private Logic.NTable.NFlyweight.NWorld.Place.Flyweight place;

		private bool triggerFocus;

		private bool triggerWarpNotify;

		public override bool Build()
		{
			task = Common.FindTask("TutorialAran01", 4);
			if (task == null)
			{
				return false;
			}
			taskNext = Common.FindTask("TutorialAran02", 1);
			if (taskNext == null)
			{
				return false;
			}
			fromWorld = Common.FindWorld("Rien_21WoundedSoldierCamp_0");
			if (fromWorld == null)
			{
				return false;
			}
			toWorld = Common.FindWorld("Rien_22ReadytoLeave1_0");
			if (toWorld == null)
			{
				return false;
			}
			place = Common.FindPlace("Rien_22ReadytoLeave1_0_Start1");
			if (place == null)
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
			// Non-Aran characters finish at once. An Aran character finishes only when the task
			// passes and the player is no longer in fromWorld, so passing the quest while still in
			// the camp does not end the step.
			if (!Common.CheckRaceType(Common.Aran))
			{
				return true;
			}
			if (Common.CheckQuestPass(task) && !Common.CheckWorld(fromWorld))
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
			Common.ShowAllWarp();
			Common.ShowMainUIJump();
			Common.CreateArrow(750, 600, 90);
			Common.CreateArrow(550, 600, 90);
			Common.CreateArrow(450, 400, 90);
			Common.NotifySimpleText("UITutorialUI_MoveToArrowWarp");
		}

		public override void OnExit()
		{
			Common.DeleteAllArrow();
			Common.ClearNotify();
			Common.ShowSystemMessage();
			Common.ReleaseAllFocus2();
		}

		public override void OnUpdate()
		{
			Common.FakeLevel(250);
			Common.ShowHpValue(false);
			Common.ShowMpValue(false);
			Common.ShowExpValue(false);
			Common.ShowCombatObject(false);
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideSystemMessage();

			Common.UpdateArrowVisible(true);

			Field field = NGameObject.NObject.Static.Instance.Field;
			// The notice changes to the warp prompt only when the warpgate reference first
			// appears, because triggerWarpNotify blocks repeats.
			if (null != field.PC.warpgate)
			{
				if (!triggerWarpNotify)
				{
					triggerWarpNotify = true;
					Common.NotifySimpleText("UITutorialUI_UseWarp");
				}
				// The band is where CheckPositionX(340) passes and CheckPositionX(350) fails.
				// Up-button focus is captured once, but SetStand and LockInput run again on every
				// frame inside it.
				if (Common.CheckPositionX(340) && !Common.CheckPositionX(350))
				{
					if (!triggerFocus)
					{
						triggerFocus = true;
						Common.CaptureFocus2(field.MainInterface.Control.ControlContainer.UpButton);
					}
					Common.SetStand();
					Common.LockInput();
				}
			}
			else
			{
				// When the warpgate reference is null again, each flag is undone, so the arrow
				// notice returns and focus is released. Reaching a gate again shows the prompts
				// again.
				if (triggerWarpNotify)
				{
					triggerWarpNotify = false;
					Common.NotifySimpleText("UITutorialUI_MoveToArrowWarp");
				}
				if (triggerFocus)
				{
					triggerFocus = false;
					Common.ReleaseAllFocus2();
				}
			}
			// Leaving fromWorld is the condition that reports the task. This call runs on each
			// frame until the state is left.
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

		public override void OnSkipTutorial(Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}
	}
}
