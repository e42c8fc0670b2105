/*
 * Walks the player through opening the bag and registering an item into a quick slot, as a chain
 * of one-way flags that OnUpdate advances. Each stage waits for a UI object to appear or vanish,
 * then moves focus and the notify text to the next button. The sequence runs: menu or bag button,
 * first item, register button, slot 2, the register popup's close button, the item popup's close
 * button, and finally the bag's close button. The state is active while TutorialEvan03 step 1 is
 * in process in the front yard. IsComplete keeps it open until the bag is closed.
 */
using Logic.NTable.NFlyweight.NDummy;
using Logic.NTable.NFlyweight.NItem;
using Logic.NTable.NFlyweight.NQuest;
using Logic.NTable.NFlyweight.NStatic;
using Logic.NTable.NFlyweight.NWorld;
using NGameObject.NControl;
using NGameObject.NControl.NTransactionSet;
using NGameObject.NObject;
using UIBase;
using UIBase.NComponent;
using UIBase.NObject;
using UnityEngine;
using Page = ClientLogic.Table.NXml.Quest.Task.Page;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologueEvan.NMap01
{
	internal class N05_OpenBag : State
	{
		private Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Dummy.BinaryFlyweight npcUtah;
		/// <summary>
		/// Stage flags in the order OnUpdate reaches them; none is ever cleared, so the setup for
		/// each stage runs once.
		/// </summary>
		private bool triggerBag;
		private bool triggerInfo;
		private bool triggerRegist;
		private bool triggerRegistClose;
		private bool triggerInfoClose;
		private bool triggerClose;

		public override bool Build()
		{
			task = Common.FindTask("TutorialEvan03", 1);
			if (task == null)
			{
				return false;
			}
			world = Common.FindWorld("Farmstreet_21FrontYard_0");
			if (world == null)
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
			if (!Common.CheckRaceType(Common.Evan))
			{
				return true;
			}
			if (Common.CheckQuestPass(task))
			{
				return true;
			}
			// Even with the next task complete, the step stays active while the bag object exists,
			// so the player must close the bag first.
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
			Common.HideMainUI();
			Common.LockInput();
			Common.ShowMainUIStatus();
			Common.ShowMainUIMenuBag();
			Field field = NGameObject.NObject.Static.Instance.Field;
			Common.CaptureFocus2(field.MainInterface.Control.MenuContainer.MenuButton);
			Common.NotifySimpleText("UITutorialUI_PressMenu");
		}

		public override void OnExit()
		{
			Common.UnlockInput();
			Common.ReleaseAllFocus2();
			Common.ClearNotify();
		}

		public override void OnUpdate()
		{
			Common.ShowHpValue(false);
			Common.ShowMpValue(false);
			Common.ShowExpValue(false);
			Common.ShowCombatObject(false);
			// Called on every update, which undoes the LockInput from OnEntry after the first
			// update.
			Common.UnlockInput();
			Common.HideSelfQuestIcon();
			Common.HideAllWarp();
			Common.HideMainUIMenuVertical();
			Field field = NGameObject.NObject.Static.Instance.Field;
			if (field == null)
			{
				return;
			}
			if (!triggerBag)
			{
				// Until the bag's control exists, focus follows what is visible. If the bag button
				// in the menu tree is active, it gets focus. If that button and the whole menu are
				// both inactive, focus returns to the main menu button. Otherwise nothing changes.
				// The method returns on each of these updates.
				if (field.Bag == null || null == field.Bag.Control)
				{
					CUIButton cUIButton = field.Menu.Control.Tree[Menu.EType.Bag].Button;
					if (!cUIButton.gameObject.activeInHierarchy)
					{
						if (!field.Menu.Control.gameObject.activeInHierarchy)
						{
							Common.ReleaseFocus2(cUIButton);
							Common.CaptureFocus2(field.MainInterface.Control.MenuContainer.MenuButton);
							Common.NotifySimpleText("UITutorialUI_PressMenu");
						}
					}
					else
					{
						Common.RaiseTutorialPanel(field.Menu.Control.gameObject);
						Common.CaptureFocus2(cUIButton);
						Common.ReleaseFocus2(field.MainInterface.Control.MenuContainer.MenuButton);
						Common.NotifySimpleText("UITutorialUI_PressInventory");
					}
					return;
				}
				triggerBag = true;
				// Runs once, when the bag first opens: switches to the Consume tab, raises the
				// item list as the tutorial panel and releases all focus.
				NGameProcess.NField.NFunction.NTransactionSet.Bag.SelectTab(NGameObject.NControl.NTransactionSet.Bag.ETab.Consume);
				Common.RaiseTutorialPanel(field.Bag.Control.bag.ItemList.gameObject);
				Common.ReleaseAllFocus2(true);
				// Looks at slot 0 of the list. If that slot's item index is missing from the bag
				// package for the selected tab, triggerInfo is set, which skips the item-popup
				// stage, and QA_Tutorial is not sent.
				ListItem item = field.Bag.Control.bag.ItemList.GetItem(0);
				if (null != item)
				{
					string selectedBagTabCode = field.Bag.SelectedBagTabCode;
					Logic.NTable.NFlyweight.NItem.Package.Flyweight flyweight;
					flyweight = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(selectedBagTabCode) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;
					BagSlot bagSlot;
					bagSlot = item as BagSlot;
					NGameObject.NObject.NStatic.NBag.Place place;
					place = NGameObject.NObject.Static.Instance.Global.Bag.Search(flyweight.Place.Flyweight);
					NGameObject.NObject.NStatic.NBag.Package package;
					package = place.Search(selectedBagTabCode);
					if (!package.DicItem.ContainsKey((uint)bagSlot.Item.Index))
					{
						triggerInfo = true;
						return;
					}
					Common.CaptureFocus2(item.SlotButton, true);
					Common.NotifySimpleText("UITutorialUI_PressApple");
				}
				else
				{
					// With an empty list, SetBackground(false) is called and QA_Tutorial is still
					// sent.
					Common.SetBackground(false);
				}
				Common.QA_Tutorial(task, 0);
				return;
			}
			else if (!triggerInfo)
			{
				if (field.ItemPopup == null || null == field.ItemPopup.Control)
				{
					return;
				}
				triggerInfo = true;
				UIPanel component = field.TutorialUI.Control.GetComponent<UIPanel>();
				UIPanel component2 = field.ItemPopup.Control.GetComponent<UIPanel>();
				// If the tutorial UI panel's depth is lower than the popup's, the panel is dropped
				// and raised again in the depth manager so it is re-stacked after the popup. The
				// input blocker's background is then disabled.
				if (component.depth < component2.depth)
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
			else if (!triggerRegist)
			{
				if (field.ItemQuickSlotRegistPopup == null || null == field.ItemQuickSlotRegistPopup.Control)
				{
					return;
				}
				UIPanel component3 = field.TutorialUI.Control.GetComponent<UIPanel>();
				UIPanel component4 = field.ItemQuickSlotRegistPopup.Control.GetComponent<UIPanel>();
				if (component3.depth < component4.depth)
				{
					UIMain.Instance.DepthManager.Drop(field.TutorialUI.Control.gameObject);
					UIMain.Instance.DepthManager.Raise(field.TutorialUI.Control.gameObject);
					InputBlocker.Instance.DisableBackground();
				}
				Common.ReleaseAllFocus2();
				// Slot index 2 of the regist popup is the one targeted, both here and in the next
				// stage's check.
				Common.CaptureFocus2(field.ItemQuickSlotRegistPopup.Control.SlotList[2].BtnRegist, true);
				Common.NotifySimpleText("UITutorialUI_PressFirstSlot");
				// There is no return here, so the next stage is checked in the same update.
				triggerRegist = true;
			}
			if (!triggerRegistClose)
			{
				if (field.ItemQuickSlotRegistPopup == null || null == field.ItemQuickSlotRegistPopup.Control)
				{
					return;
				}
				NGameObject.NControl.NItemQuickSlotRegistPopup.Slot slot;
				slot = field.ItemQuickSlotRegistPopup.Control.SlotList[2];
				// Waits until slot 2 no longer shows the blank64 sprite; this is the only sign the
				// code uses that something was registered.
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
				// Waits for the regist popup to close. If the item popup object remains but its
				// control is null, the method returns without setting the flag and keeps waiting.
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
				else
				{
					// When there is no item popup at all, this stage is passed and the final stage
					// runs in the same update.
					triggerInfoClose = true;
				}
			}
			if (!triggerClose)
			{
				if (field.ItemPopup != null)
				{
					// Waits until the item popup object is gone, then points at the bag's close
					// button once.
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

		public override void OnSkipTutorial(TutorialSkip.Flyweight flyweight)
		{
		}

		public override void OnContactNPC()
		{
		}
	}
}
