/*
 * Walks the player through opening the menu, then the bag, picking the first consumable item,
 * registering it to a quick slot, and closing every popup and the bag. OnUpdate is a chain of
 * stages, each guarded by a trigger flag. A stage returns early until its UI exists, so the chain
 * advances one step as the player acts. Each stage moves the focus highlight and the hint text to
 * the next button. The state finishes once the next task is complete and the bag is closed, or
 * when the task is passed or the character is not Cygnus.
 */
namespace NGameProcess.NField.NFunction.NTutorial.NPrologueCygnus.NMap02
{
	using System;
	using UnityEngine;

	/// <summary>
	///  N06
	///  아이템을 사용해보자
	///  가방 열고 퀵슬롯 등록하기
	/// </summary>
	public class N06_OpenBag : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		/// <summary>
		/// Flags follow the order of the stages: bag opened, item popup handled, register popup
		/// handled, slot filled, item popup closed, bag-close prompt shown. None is ever reset.
		/// </summary>
		private bool triggerBag;
		private bool triggerInfo;
		private bool triggerRegist;
		private bool triggerRegistClose;
		private bool triggerInfoClose;
		private bool triggerClose;

		public N06_OpenBag()
		{ }

		// Build
		public override bool Build()
		{
			task = Common.FindTask("TutorialCygnus05", 1); // 아이템 종류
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

			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;

			// 다음 태스크 완료 시 가방이 닫혀 있으면 넘어감//
			if (Common.CheckQuestComplete(task.NextTask))
			{
				// The next task being complete is not enough to finish; an open bag holds the
				// state until it is closed.
				if (scene.Bag != null)
				{
					return false;
				}

				return true;
			}
			return false;
		}

		// OnEntry
		public override void OnEntry()
		{
			// 주요 UI 가리기 & 각 버튼 보여주기 //
			Common.HideMainUI();
			// The input lock lasts only until the first OnUpdate, which unlocks input every frame.
			Common.LockInput();
			Common.ShowMainUIStatus();
			Common.ShowMainUIMenuBag();

			// 설명
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
			Common.CaptureFocus2(scene.MainInterface.Control.MenuContainer.MenuButton, false, false);
			Common.NotifySimpleText("UITutorialUI_PressMenu");
		}

		// OnExit
		public override void OnExit()
		{
			// 포커스 & 설명 해제 //
			Common.ReleaseAllFocus2(false);
			Common.ClearNotify();
		}

		// OnUpdate
		public override void OnUpdate()
		{
			// 입력 허용 //
			Common.UnlockInput();

			// Hide Miscellaneous //
			Common.HideSelfQuestIcon();
			// These hides repeat every frame so the warps and vertical menu stay hidden.
			Common.HideAllWarp();
			Common.HideMainUIMenuVertical();

			// 가방 체크 //
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
			if (false == triggerBag)
			{
				// Stage 1 covers the bag not being open yet, with either the bag object or its
				// control missing.
				if (null == scene.Bag || null == scene.Bag.Control)
				{
					UIBase.NComponent.CUIButton button = scene.Menu.Control.Tree[NGameObject.NControl.Menu.EType.Bag].Button;
					// An inactive bag button means the menu is closed. The focus returns to the
					// menu button only if the menu object itself is also inactive.
					if (false == button.gameObject.activeInHierarchy)
					{
						if (false == scene.Menu.Control.gameObject.activeInHierarchy)
						{
							Common.ReleaseFocus2(button);
							Common.CaptureFocus2(scene.MainInterface.Control.MenuContainer.MenuButton, false, false);
							Common.NotifySimpleText("UITutorialUI_PressMenu");
						}
						return;
					}

					// The menu is open, so its panel is raised above the tutorial layer and the
					// focus moves from the menu button to the bag button.
					Common.RaiseTutorialPanel(scene.Menu.Control.gameObject);
					Common.CaptureFocus2(button, false, false);
					Common.ReleaseFocus2(scene.MainInterface.Control.MenuContainer.MenuButton);
					Common.NotifySimpleText("UITutorialUI_PressInventory");
				}
				else
				{
					// The bag is open, so the Consume tab is forced so that item 0 is taken from
					// that list.
					triggerBag = true;

					NGameProcess.NField.NFunction.NTransactionSet.Bag.SelectTab(NGameObject.NControl.NTransactionSet.Bag.ETab.Consume);

					Common.RaiseTutorialPanel(scene.Bag.Control.bag.ItemList.gameObject);
					Common.ReleaseAllFocus2(true);

					// Only the first list item is used. With no item, SetBackground(false) runs
					// and the quest still advances below.
					UIBase.NObject.ListItem item = scene.Bag.Control.bag.ItemList.GetItem(0);
					if (null != item)
					{
						// 선택된 가방탭 코드 //
						string bagKey = scene.Bag.SelectedBagTabCode;

						// 해당 Package객체//
						Logic.NTable.NFlyweight.NItem.Package.Flyweight inventoryPackage
							= Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(bagKey) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;

						// 현재 인벤 슬롯 정보
						NGameObject.NControl.NTransactionSet.BagSlot slot = item as NGameObject.NControl.NTransactionSet.BagSlot;

						// 현재 인벤 슬롯의 아이템DB//
						NGameObject.NObject.NStatic.NBag.Place entityPlace = NGameObject.NObject.Static.Instance.Global.Bag.Search(inventoryPackage.Place.Flyweight);

						// The bag entity is found by the selected tab code, through the place of
						// the matching package.
						NGameObject.NObject.NStatic.NBag.Package entityBag = entityPlace.Search(bagKey);

						// If slot 0's item index is not in that bag's dictionary, triggerInfo is
						// set and the method returns. This skips the item-popup stage and the
						// QA_Tutorial call below.
						if (false == entityBag.DicItem.ContainsKey((uint)slot.Item.Index))
						{
							triggerInfo = true;
							return;
						}
						else
						{
							Common.CaptureFocus2(item.SlotButton, true, false);
							Common.NotifySimpleText("UITutorialUI_PressApple");
						}
					}
					else
					{
						Common.SetBackground(false);
					}
					Common.QA_Tutorial(task, 0); // 퀘스트 진행 처리
				}
			}
			else if (false == triggerInfo)
			{
				// Stage 2 waits until an item popup and its control exist.
				if (null == scene.ItemPopup || null == scene.ItemPopup.Control)
				{
					return;
				}
				triggerInfo = true;

				// 설명 보여주기
				UIPanel tutorialPanel = scene.TutorialUI.Control.gameObject.GetComponent<UIPanel>();
				UIPanel itemPopupPanel = scene.ItemPopup.Control.gameObject.GetComponent<UIPanel>();
				// When the tutorial panel is below the popup, the tutorial UI is dropped and
				// raised again through the DepthManager so that its highlight draws on top.
				if (tutorialPanel.depth < itemPopupPanel.depth)
				{
					// 창은 기본적으로 깊이 조정을 하지 못하도록 기본값으로 돌아가서 설정.
					UIBase.UIMain.Instance.DepthManager.Drop(scene.TutorialUI.Control.gameObject);
					UIBase.UIMain.Instance.DepthManager.Raise(scene.TutorialUI.Control.gameObject, false);
					UIBase.InputBlocker.Instance.DisableBackground();
				}
				Common.ReleaseAllFocus2(false);
				Common.CaptureFocus2(scene.ItemPopup.Control.Popup_Base.ButtonSet.BtnRegist, true, false);
				Common.NotifySimpleText("UITutorialUI_PressShortcutRegist");
				// This return makes the register-popup stage start on a later frame.
				return;
			}

			// 퀵슬롯등록팝업 체크 //
			else if (false == triggerRegist)
			{
				// Stage 3 has no return after it, so the slot check below runs in the same frame.
				if (null == scene.ItemQuickSlotRegistPopup || null == scene.ItemQuickSlotRegistPopup.Control)
				{
					return;
				}

				// 설명 보여주기
				UIPanel tutorialPanel = scene.TutorialUI.Control.gameObject.GetComponent<UIPanel>();
				UIPanel itemPopupPanel = scene.ItemQuickSlotRegistPopup.Control.gameObject.GetComponent<UIPanel>();
				if (tutorialPanel.depth < itemPopupPanel.depth)
				{
					// 창은 기본적으로 깊이 조정을 하지 못하도록 기본값으로 돌아가서 설정.
					UIBase.UIMain.Instance.DepthManager.Drop(scene.TutorialUI.Control.gameObject);
					UIBase.UIMain.Instance.DepthManager.Raise(scene.TutorialUI.Control.gameObject, false);
					UIBase.InputBlocker.Instance.DisableBackground();
				}
				Common.ReleaseAllFocus2(false);
				// The register button of the slot at index 2 is focused.
				Common.CaptureFocus2(scene.ItemQuickSlotRegistPopup.Control.SlotList[2].BtnRegist, true, false);
				Common.NotifySimpleText("UITutorialUI_PressFirstSlot");
				triggerRegist = true;
			}

			if (false == triggerRegistClose)
			{
				if (null == scene.ItemQuickSlotRegistPopup || null == scene.ItemQuickSlotRegistPopup.Control)
				{
					return;
				}

				// 아이템이 등록되면 팝업 종료 버튼 활성화
				NGameObject.NControl.NItemQuickSlotRegistPopup.Slot slot = scene.ItemQuickSlotRegistPopup.Control.SlotList[2];
				// The sprite name blank64 means the slot at index 2 is still empty, so the stage
				// waits.
				if (slot.SpriteItem.Sprite.spriteName == "blank64")
				{
					return;
				}

				Common.ReleaseAllFocus2(false);
				Common.CaptureFocus2(scene.ItemQuickSlotRegistPopup.Control.BtnClose, true, false);
				Common.NotifySimpleText("UITutorialUI_PressShortcutRegistClose");
				triggerRegistClose = true;
			}

			// Stage 5 waits for the register popup to close.
			if (false == triggerInfoClose)
			{
				// 퀵슬롯 등록 창이 닫혀있거나 존재하지 않는지 체크
				if (null != scene.ItemQuickSlotRegistPopup && null != scene.ItemQuickSlotRegistPopup.Control)
				{
					return;
				}
				// 아이템 정보창이 열려있는지 체크
				if (null != scene.ItemPopup)
				{
					// If the item popup is still open, its close button gets the focus. If the
					// popup object is gone, this stage is skipped straight away.
					if (null != scene.ItemPopup.Control)
					{
						Common.ReleaseAllFocus2(false);
						Common.CaptureFocus2(scene.ItemPopup.Control.Popup_Base.ButtonSet.BtnClose, true, false);
						Common.ClearNotify();
						triggerInfoClose = true;
					}
					return;
				}
				else
				{
					triggerInfoClose = true;
				}
			}

			// 가방닫기 체크
			if (false == triggerClose)
			{
				// 아이템 정보창이 열려있는지 체크
				if (null != scene.ItemPopup)
				{
					// The bag-close prompt waits until the item popup object is gone.
					return;
				}
				triggerClose = true;

				UIBase.InputBlocker.Instance.DisableBackground();

				Common.ReleaseAllFocus2(false);
				// Closing the bag here makes scene.Bag null, which lets IsComplete finish once the
				// next task is complete.
				Common.CaptureFocus2(scene.Bag.Control.bag.CloseButton, true, false);
				Common.NotifySimpleText("UITutorialUI_CloseInventory");
			}
		}
	};
};
