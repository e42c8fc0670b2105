/*
 * Walks the player through opening the bag, opening an item's popup, registering the item to a
 * quick slot and closing each window, while step 1 of TutorialAran04 is in process in
 * Rien_22ReadytoLeave1_0. OnUpdate is a chain of one-way flags: bag, info, regist, regist close,
 * info close and close. Each stage returns early until its window appears or changes, then moves
 * focus and the notice to the next button. Later stages are reached only after the earlier flags
 * are set, so the stages run in order. IsComplete also waits for the bag window to close.
 */
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using NGameObject.NControl;
using NGameObject.NControl.NTransactionSet;
using NGameObject.NObject;
using UIBase;
using UIBase.NComponent;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueAran.NMap02
{
	internal class N04_OpenBag : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;

		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		private bool triggerBag;

		private bool triggerInfo;

		private bool triggerRegist;

		private bool triggerRegistClose;

		private bool triggerInfoClose;

		private bool triggerClose;

		public override bool Build()
		{
			task = Common.FindTask("TutorialAran04", 1);
			if (task == null)
			{
				return false;
			}
			world = Common.FindWorld("Rien_22ReadytoLeave1_0");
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
			if (!Common.CheckQuestProcess(task))
			{
				return false;
			}
			return true;
		}

		public override bool IsComplete()
		{
			if (!Common.CheckRaceType(Common.Aran))
			{
				return true;
			}
			if (Common.CheckQuestPass(task))
			{
				return true;
			}
			// After the next task is complete, the step stays open while field.Bag is not null, so
			// it ends only once the bag is closed.
			if (Common.CheckQuestComplete(task.NextTask))
			{
				Field field = NGameObject.NObject.Static.Instance.Field;
				if (field.Bag != null)
				{
					return false;
				}
				return true;
			}
			return false;
		}

		public override void OnEntry()
		{
			Common.FakeSuitItemAran();
			Common.HideMainUI();
			// OnUpdate calls UnlockInput on every frame, so this lock lasts at most until the
			// first update.
			Common.LockInput();
			Common.ShowMainUIStatus();
			Common.ShowMainUIMenuBag();
			Field field = NGameObject.NObject.Static.Instance.Field;

			Common.CaptureFocus2(field.MainInterface.Control.MenuContainer.MenuButton);

			Common.NotifySimpleText("UITutorialUI_PressMenu");
		}

		public override void OnExit()
		{
			Common.ReleaseAllFocus2();
			Common.ClearNotify();
		}

		public override void OnUpdate()
		{
			Common.FakeLevel(250);
			Common.FakeSuitControlLevel(250);
			Common.ShowHpValue(false);
			Common.ShowMpValue(false);
			Common.ShowExpValue(false);
			Common.ShowCombatObject(false);
			Common.UnlockInput();
			Common.HideSelfQuestIcon();
			Common.HideAllWarp();
			Common.HideMainUIMenuVertical();

			Field field = NGameObject.NObject.Static.Instance.Field;
			// Stage 1 runs while the bag control is missing. It steers focus between the menu
			// button and the bag button in the menu tree.
			if (!triggerBag)
			{
				if (field.Bag == null || null == field.Bag.Control)
				{

					CUIButton bagButton = field.Menu.Control.Tree[Menu.EType.Bag].Button;
					// If the bag button is inactive and the menu is also closed, focus returns to
					// the menu button. If the menu is open but the button is inactive, nothing
					// changes this frame.
					if (!bagButton.gameObject.activeInHierarchy)
					{
						if (!field.Menu.Control.gameObject.activeInHierarchy)
						{
							Common.ReleaseFocus2(bagButton);
							Common.CaptureFocus2(field.MainInterface.Control.MenuContainer.MenuButton);
							Common.NotifySimpleText("UITutorialUI_PressMenu");
						}
						return;
					}
					// The menu is open and the bag button is active, so the menu is passed to
					// RaiseTutorialPanel and focus moves from the menu button to the bag button.
					Common.RaiseTutorialPanel(field.Menu.Control.gameObject);
					Common.CaptureFocus2(bagButton);
					Common.ReleaseFocus2(field.MainInterface.Control.MenuContainer.MenuButton);

					Common.NotifySimpleText("UITutorialUI_PressInventory");
					return;
				}
				else
				{
					triggerBag = true;

					// The bag is open, so this switches to the Consume tab, raises its item list
					// and releases all focus before checking the first item.
					NGameProcess.NField.NFunction.NTransactionSet.Bag.SelectTab(NGameObject.NControl.NTransactionSet.Bag.ETab.Consume);
					Common.RaiseTutorialPanel(field.Bag.Control.bag.ItemList.gameObject);
					Common.ReleaseAllFocus2(true);


					UIBase.NObject.ListItem item = field.Bag.Control.bag.ItemList.GetItem(0);

					if (null != item)
					{
						string code = field.Bag.SelectedBagTabCode;
						// Finds the first slot's item by going from the selected tab's package
						// code to the package flyweight, then to the global bag place, then to
						// that place's package.
						Logic.NTable.NFlyweight.NItem.Package.Flyweight flyweight = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(code) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;
						BagSlot bagSlot = item as BagSlot;
						NGameObject.NObject.NStatic.NBag.Place bagPlace = NGameObject.NObject.Static.Instance.Global.Bag.Search(flyweight.Place.Flyweight);
						NGameObject.NObject.NStatic.NBag.Package bagPackage = bagPlace.Search(code);

						// If the slot's item index is missing from DicItem, triggerInfo is set and
						// the method returns before QA_Tutorial. The info stage is then skipped,
						// and the next frame waits for the quick-slot popup.
						if (!bagPackage.DicItem.ContainsKey((uint)bagSlot.Item.Index))
						{
							triggerInfo = true;
							return;
						}
						else
						{
							Common.CaptureFocus2(item.SlotButton, true);

							Common.NotifySimpleText("UITutorialUI_PressApple");
						}

					}
					else
					{
						// With no first item, the background is turned off, and QA_Tutorial still
						// runs below.
						Common.SetBackground(false);
						
					}
					// Called with 0 on both the found-item path and the empty-list path.
					Common.QA_Tutorial(task, 0);
					return;
				}
			}
			// Stage 2 waits for the item popup, then focuses the popup's register button.
			if (!triggerInfo)
			{
				if (field.ItemPopup == null || null == field.ItemPopup.Control)
				{
					return;
				}
				triggerInfo = true;

				UIPanel tutorialPanel = field.TutorialUI.Control.gameObject.GetComponent<UIPanel>();
				UIPanel popupPanel = field.ItemPopup.Control.gameObject.GetComponent<UIPanel>();
				// Drop and then Raise run only when the tutorial UI's panel depth is lower than
				// the popup's.
				if (tutorialPanel.depth < popupPanel.depth)
				{
					UIMain.Instance.DepthManager.Drop(field.TutorialUI.Control.gameObject);
					UIMain.Instance.DepthManager.Raise(field.TutorialUI.Control.gameObject);
					InputBlocker.Instance.DisableBackground();
				}

				Common.ReleaseAllFocus2();
				Common.CaptureFocus2(field.ItemPopup.Control.Popup_Base.ButtonSet.BtnRegist, true);

				Common.NotifySimpleText("UITutorialUI_PressShortcutRegist");
				return;
			}
			// Stage 3 waits for the quick-slot register popup and applies the same depth check. It
			// sets its flag and falls through to stage 4 in the same frame.
			if (!triggerRegist)
			{
				if (field.ItemQuickSlotRegistPopup == null || null == field.ItemQuickSlotRegistPopup.Control)
				{
					return;
				}

				UIPanel tutorialPanel = field.TutorialUI.Control.gameObject.GetComponent<UIPanel>();
				UIPanel popupPanel = field.ItemQuickSlotRegistPopup.Control.gameObject.GetComponent<UIPanel>();
				if (tutorialPanel.depth < popupPanel.depth)
				{
					UIMain.Instance.DepthManager.Drop(field.TutorialUI.Control.gameObject);
					UIMain.Instance.DepthManager.Raise(field.TutorialUI.Control.gameObject);
					InputBlocker.Instance.DisableBackground();
				}

				Common.ReleaseAllFocus2();
				// Slot index 2 is the target here, and stage 4 checks the same slot.
				Common.CaptureFocus2(field.ItemQuickSlotRegistPopup.Control.SlotList[2].BtnRegist, true);

				Common.NotifySimpleText("UITutorialUI_PressFirstSlot");

				triggerRegist = true;
			}
			if (!triggerRegistClose)
			{
				if (field.ItemQuickSlotRegistPopup == null || null == field.ItemQuickSlotRegistPopup.Control)
				{
					return;
				}
				NGameObject.NControl.NItemQuickSlotRegistPopup.Slot slot = field.ItemQuickSlotRegistPopup.Control.SlotList[2];
				// Stage 4 waits until the sprite name of SlotList[2] is no longer blank64, then
				// focuses the register popup's close button.
				if (slot.SpriteItem.Sprite.spriteName == "blank64")
				{
					return;
				}
				Common.ReleaseAllFocus2();
				Common.CaptureFocus2(field.ItemQuickSlotRegistPopup.Control.BtnClose, true);

				Common.NotifySimpleText("UITutorialUI_PressShortcutRegistClose");

				triggerRegistClose = true;
			}
			if (!triggerInfoClose)
			{
				// Stage 5 waits for the quick-slot popup to close. If the item popup's control
				// still exists, its close button gets focus and the stage is done. If
				// field.ItemPopup exists without a control, the method returns without setting the
				// flag. If field.ItemPopup is null, the stage ends at once.
				if (field.ItemQuickSlotRegistPopup != null && null != field.ItemQuickSlotRegistPopup.Control)
				{
					return;
				}
				if (field.ItemPopup != null)
				{
					if (null != field.ItemPopup.Control)
					{
						Common.ReleaseAllFocus2();
						Common.CaptureFocus2(field.ItemPopup.Control.Popup_Base.ButtonSet.BtnClose, true);
						Common.ClearNotify();

						triggerInfoClose = true;
					}
					return;
				}
				triggerInfoClose = true;
			}
			if (!triggerClose)
			{
				// Stage 6 runs once field.ItemPopup is null and focuses the bag's close button.
				// IsComplete then waits for field.Bag to become null.
				if (field.ItemPopup != null)
				{
					return;
				}
				triggerClose = true;

				InputBlocker.Instance.DisableBackground();
				Common.ReleaseAllFocus2();
				Common.CaptureFocus2(field.Bag.Control.bag.CloseButton, true);

				Common.NotifySimpleText("UITutorialUI_CloseInventory");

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
