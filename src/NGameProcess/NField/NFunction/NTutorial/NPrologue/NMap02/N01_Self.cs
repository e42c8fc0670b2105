/*
 * Tutorial states for the Mapleroad_12Tsnailpark_0 world, covering the "Tutorial04" and
 * "Tutorial05" tasks. They walk the player through self-talk dialogs, opening the bag, registering
 * an item to a quick-slot, equipping potions and closing each popup in turn. As in the other map,
 * Build fills the fields, IsActive checks the world and one quest status, and IsComplete returns
 * true at once when the Adventurer race check fails. N05_OpenBag drives a multi-step UI script in
 * OnUpdate: a chain of bool flags, each step returning early until the popup it waits for appears
 * or disappears. N07_EquipPotion holds completion back with effectPending until its timed effect
 * coroutine finishes.
 */
using System.Collections.Generic;
using UIBase;
using UIBase.NComponent;
using NGameObject.NObject;
using NGameObject.NObject.NField;

namespace NGameProcess.NField.NFunction.NTutorial.NPrologue.NMap02
{
	/// <summary>
	/// Opening self-talk for Tutorial04 step 1. It locks input and, after two seconds, opens the
	/// self-talk dialog. It finishes once the task is passed or has moved on to process.
	/// </summary>
	public class N01_Self : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
		private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		public N01_Self ()
			: base()
		{
		}

		public override bool Build()
		{
		    this.task = Common.FindTask("Tutorial04", 1);
			if ( this.task == null )
				return false;

		    this.world = Common.FindWorld("Mapleroad_12Tsnailpark_0");
			if (this.world == null)
				return false;

			return true;
		}

		public override bool IsActive()
		{
			if (! Common.CheckWorld(this.world) ) return false;
            // Only the quest-start status activates this state. Once the dialog is accepted, the
            // task leaves that status.
            if (!Common.CheckQuestStart(this.task)) return false;
			return true;
		}

		public override bool IsComplete()
		{
			if (Common.CheckRaceType(Common.Adventurer) == false ) return true;
            if (Common.CheckQuestPass(this.task)) return true;
            if (Common.CheckQuestProcess(this.task)) return true;

			return false;
		}

		public override void OnEntry()
		{
			Common.HideMainUI();
			Common.LockInput();
            Common.StartCoroutine(SelfTalk());
        }

		public override void OnExit()
		{
            Common.UnlockInput();
        }

		public override void OnSelectAccept(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
			// Accepting the quest page sends the TUTORIAL_02_04_ACCEPT funnel event.
			NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.TUTORIAL_02_04_ACCEPT);
		}

		public override void OnUpdate()
		{
			Common.HideAllWarp();
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
		}

        private System.Collections.IEnumerator SelfTalk()
        {
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;

            yield return new UnityEngine.WaitForSeconds(2.0f);

			Common.TalkSelf(true);

            yield break;
        } // End of SelfTalk
	} // End of class N01_Self

	/// <summary>
	/// Bag tutorial. It guides the player through menu, bag, first item, quick-slot register, slot
	/// 2, then closing the register popup, the item popup and the bag. Each trigger flag marks a
	/// step as done, and OnUpdate checks them in order, so only the first unset step acts, except
	/// where a step falls through.
	/// </summary>
	public class N05_OpenBag : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
        private bool triggerBag = false;
        private bool triggerInfo = false;
        private bool triggerRegist = false;
        private bool triggerRegistClose = false;
        private bool triggerInfoClose = false;
        private bool triggerClose = false;

		public N05_OpenBag ()
			: base()
		{
		}

        public override bool Build()
        {
            this.task = Common.FindTask("Tutorial04", 1);
            if ( this.task == null )
                return false;

            this.world = Common.FindWorld("Mapleroad_12Tsnailpark_0");
			if ( this.world == null )
				return false;

            return true;
        }

		public override bool IsActive()
		{
			if (! Common.CheckWorld(this.world) ) return false;
            if (!Common.CheckQuestProcess(this.task)) return false;
			return true;
		}

		public override bool IsComplete()
		{
			if (Common.CheckRaceType(Common.Adventurer) == false ) return true;
			if (Common.CheckQuestPass(this.task)) return true;

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Ends either on a pass, or when the next task is already complete and the bag window
			// has been closed, so the state does not end with the bag still open.
			if ((Common.CheckQuestComplete(this.task.NextTask)) && (field.Bag == null)) return true;
			return false;
		}

		public override void OnEntry()
		{
			// The lock is short-lived: the first OnUpdate calls UnlockInput.
			Common.LockInput();
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIJump();
			Common.ShowMainUIMenuBag();

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Common.CaptureFocus2(field.MainInterface.Control.MenuContainer.MenuButton, false, false);

			Common.NotifySimpleText("UITutorialUI_PressMenu");
		}

		public override void OnExit()
		{
			Common.ReleaseAllFocus2(false);
			Common.ClearNotify();
		}

		public override void OnUpdate()
		{
			Common.UnlockInput();

			Common.HideSelfQuestIcon();
			Common.HideAllWarp();
			Common.HideMainUIMenuVertical();

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

			if (this.triggerBag == false)
			{
				// While the bag is not open yet: if the Bag entry in the menu is hidden and the
				// menu itself is closed, focus goes back to the menu button; if the menu is open,
				// focus moves to the Bag entry.
				if ((field.Bag == null) || (field.Bag.Control == null))
				{
					UIBase.NComponent.CUIButton button = field.Menu.Control.Tree[NGameObject.NControl.Menu.EType.Bag].Button;
					if (!button.gameObject.activeInHierarchy)
					{
						if (!field.Menu.Control.gameObject.activeInHierarchy)
						{
							Common.ReleaseFocus2(button);
							Common.CaptureFocus2(field.MainInterface.Control.MenuContainer.MenuButton, false, false);
							Common.NotifySimpleText("UITutorialUI_PressMenu");
						}
						return;
					}
					Common.RaiseTutorialPanel(field.Menu.Control.gameObject);
					Common.CaptureFocus2(button, false, false);
					Common.ReleaseFocus2(field.MainInterface.Control.MenuContainer.MenuButton);

					Common.NotifySimpleText("UITutorialUI_PressInventory");
				}
				else
				{
					// The bag just opened. This runs once: it switches to the Consume tab and
					// raises the item list above the tutorial overlay.
					this.triggerBag = true;
					NGameProcess.NField.NFunction.NTransactionSet.Bag.SelectTab(NGameObject.NControl.NTransactionSet.Bag.ETab.Consume);
					Common.RaiseTutorialPanel(field.Bag.Control.bag.ItemList.gameObject);
					Common.ReleaseAllFocus2(true);
					// Slot 0 is the first item in the Consume list. If the list is empty, the
					// background dimming is simply turned off.
					NGameObject.NControl.NTransactionSet.BagSlot slot = field.Bag.Control.bag.ItemList.GetItem(0) as NGameObject.NControl.NTransactionSet.BagSlot;
					if (null != slot)
					{
						string code = field.Bag.SelectedBagTabCode;
						var package = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.Search(code) as Logic.NTable.NFlyweight.NItem.Package.Flyweight;
						var bagPlace = NGameObject.NObject.Static.Instance.Global.Bag.Search(package.Place.Flyweight);
						var bagPackage = bagPlace.Search(code);

						// If the player's bag package for this tab lacks the slot's item index,
						// the info-popup step is marked done and the method returns. This skips
						// QA_Tutorial and the apple prompt.
						if (!bagPackage.DicItem.ContainsKey((uint)slot.Item.Index))
						{
							this.triggerInfo = true;
							return;	
						}
						Common.CaptureFocus2(slot.SlotButton, true, false);
						Common.NotifySimpleText("UITutorialUI_PressApple");
					}
					else
					{
						Common.SetBackground(false);
					}

					Common.QA_Tutorial(this.task, 0);
				}
				return;
			}

			if (this.triggerInfo == false)
			{
				// Waits until the item popup exists.
				if ((field.ItemPopup == null) || (null == field.ItemPopup.Control)) return;

				this.triggerInfo = true;

				UnityEngine.Component tutorialUI = field.TutorialUI.Control;
				UIPanel tutorialPanel = tutorialUI.gameObject.GetComponent<UIPanel>();

				UnityEngine.Component popup = field.ItemPopup.Control;
				UIPanel popupPanel = popup.gameObject.GetComponent<UIPanel>();

				// If the popup sits above the tutorial UI, dropping and re-raising the tutorial UI
				// puts it on top, so the focus highlight stays visible over the popup.
				if (tutorialPanel.depth < popupPanel.depth)
				{
					UIMain.Instance.DepthManager.Drop(tutorialUI.gameObject);
					UIMain.Instance.DepthManager.Raise(tutorialUI.gameObject, false);
					InputBlocker.Instance.DisableBackground();
				}

				Common.ReleaseAllFocus2(false);
				Common.CaptureFocus2(field.ItemPopup.Control.Popup_Base.ButtonSet.BtnRegist, true, false);

				Common.NotifySimpleText("UITutorialUI_PressShortcutRegist");
				return;
			}

			if (this.triggerRegist == false)
			{
				// Same wait and depth fix as the info step, but for the quick-slot register popup.
				// Focus goes to the register button of SlotList entry 2.
				if ((field.ItemQuickSlotRegistPopup == null) || (null == field.ItemQuickSlotRegistPopup.Control)) return;
				
				UnityEngine.Component tutorialUI = field.TutorialUI.Control;
				UIPanel tutorialPanel = tutorialUI.gameObject.GetComponent<UIPanel>();

				UnityEngine.Component popup = field.ItemQuickSlotRegistPopup.Control;
				UIPanel popupPanel = popup.gameObject.GetComponent<UIPanel>();

				if (tutorialPanel.depth < popupPanel.depth)
				{
					UIMain.Instance.DepthManager.Drop(tutorialUI.gameObject);
					UIMain.Instance.DepthManager.Raise(tutorialUI.gameObject, false);
					InputBlocker.Instance.DisableBackground();
				}

				Common.ReleaseAllFocus2(false);
				Common.CaptureFocus2(field.ItemQuickSlotRegistPopup.Control.SlotList[2].BtnRegist, true, false);

                Common.NotifySimpleText("UITutorialUI_PressFirstSlot");

				// No return after setting this, so the register-close check below runs in the same
				// frame.
				this.triggerRegist = true;
			}

			if ( this.triggerRegistClose == false )
			{
				if ((field.ItemQuickSlotRegistPopup == null) || (null == field.ItemQuickSlotRegistPopup.Control)) return;
				NGameObject.NControl.NItemQuickSlotRegistPopup.Slot slot = field.ItemQuickSlotRegistPopup.Control.SlotList[2];
				// While slot 2 still shows the "blank64" sprite, nothing has been registered yet,
				// so the step keeps waiting.
				if (slot.SpriteItem.Sprite.spriteName == "blank64") return;
				Common.ReleaseAllFocus2(false);
				Common.CaptureFocus2(field.ItemQuickSlotRegistPopup.Control.BtnClose, true, false);

				Common.NotifySimpleText("UITutorialUI_PressShortcutRegistClose");

				this.triggerRegistClose = true;

			}

			if (this.triggerInfoClose == false)
			{
				// Waits until the register popup is gone before it focuses the item popup's close
				// button.
				if ((field.ItemQuickSlotRegistPopup != null) && (null != field.ItemQuickSlotRegistPopup.Control)) return;

				if (field.ItemPopup != null)
				{
					if (null != field.ItemPopup.Control)
					{
						Common.ReleaseAllFocus2(false);

						Common.CaptureFocus2(field.ItemPopup.Control.Popup_Base.ButtonSet.BtnClose, true, false);

						Common.ClearNotify();

						this.triggerInfoClose = true;
					}
					return;
				}

				// If the item popup was already closed, this step completes at once and falls
				// through to the bag-close step.
				this.triggerInfoClose = true;
			}

			if (this.triggerClose == false)
			{
				// The final step is reached only after the item popup has closed. It then focuses
				// the bag's close button, which completes the state through IsComplete once the
				// bag is null.
				if (field.ItemPopup != null) return;

				this.triggerClose = true;

				InputBlocker.Instance.DisableBackground();
				Common.ReleaseAllFocus2(false);

				Common.CaptureFocus2(field.Bag.Control.bag.CloseButton, true, false);

				Common.NotifySimpleText("UITutorialUI_CloseInventory");
			}
		}
	} // End of class N05_OpenBag

	/// <summary>
	/// Potion step for Tutorial04 step 2. On entry it puts the tutorial HP and MP potions into
	/// quick-slots 0 and 1 when they are empty, plays a 2.1 s highlight on both, and sends CQ_Self
	/// for the task.
	/// </summary>
	public class N07_EquipPotion : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;
		private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight hpPotion;
		private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight mpPotion;
        private bool triggerOpen = false;
        private bool triggerClose = false;
        /// <summary>
        /// True from OnEntry until PotionEffect ends. IsComplete returns false while it is set, so
        /// the effect always finishes before the state can exit.
        /// </summary>
        private bool effectPending = false;

		public N07_EquipPotion ()
			: base()
		{
		}

        public override bool Build()
        {
            this.task = Common.FindTask("Tutorial04", 2);
            if ( this.task == null )
                return false;

			this.world = Common.FindWorld("Mapleroad_12Tsnailpark_0");
			if ( this.world == null )
				return false;

			this.hpPotion = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_Potion");
			if (this.hpPotion == null)
				return false;

			this.mpPotion = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode("Tutorial_ManaPotion");
			if (this.mpPotion == null)
				return false;

            return true;
        }

		public override bool IsActive()
		{
			if (! Common.CheckWorld(this.world) ) return false;
			if (!Common.CheckQuestComplete(this.task)) return false;
			return true;
		}

		public override bool IsComplete()
		{
			if (Common.CheckRaceType(Common.Adventurer) == false ) return true;
			if ( this.effectPending ) return false;
            if (Common.CheckQuestPass(this.task)) return true;
			if (Common.CheckQuestComplete(this.task.NextTask)) return true; // 스킵 후 자동 패스
			return false;
		}

		public override void OnEntry()
		{
			Common.LockInput();
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIJump();
			Common.ShowMainUIMenuBag();
			Common.ShowMainUIPotion();

			// A request is sent only when slot 0 has nothing in it and a channel exists, so items
			// the player already placed there are kept.
			if (false == Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(0) && Logic.Static.Entity.Channel != null)
			{
				Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(0, this.hpPotion.Index);
			}

			if (false == Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(1) && Logic.Static.Entity.Channel != null)
			{
				Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send(1, this.mpPotion.Index);
			}

			this.effectPending = true;
			Common.StartCoroutine(PotionEffect());

            // CQ_Self is sent after the coroutine starts. If the task passes quickly, completion
            // still waits for effectPending to clear.
            Common.CQ_Self(this.task);
		}

		public override void OnExit()
		{
			Common.UnlockInput();
            Common.ReleaseAllFocus2(false);
			Common.ClearNotify();
		}

		public override void OnUpdate()
		{
			Common.HideSelfQuestIcon();
			Common.HideMainUIMenuVertical();
			Common.HideAllWarp();
		}

        /// <summary>
        /// Shows both potion effects, then 2.1 s later hides them and clears effectPending, which
        /// unblocks IsComplete.
        /// </summary>
        private System.Collections.IEnumerator PotionEffect()
        {
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;

			scene.TutorialUI.Control.HPPotionEffect.SetActive(true);
			scene.TutorialUI.Control.MPPotionEffect.SetActive(true);
			
            yield return new UnityEngine.WaitForSeconds(2.1f);

			scene.TutorialUI.Control.HPPotionEffect.SetActive(false);
		    scene.TutorialUI.Control.MPPotionEffect.SetActive(false);

			this.effectPending = false;

            yield break;
        } // End of PotionEffect
	} // End of class N07_EquipPotion

	/// <summary>
	/// Closing self-talk for Tutorial04 step 3. One second after entry it opens the dialog, and
	/// confirming it sends the TUTORIAL_02_04_COMPLETE funnel event.
	/// </summary>
	public class N08_Self : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		public N08_Self ()
			: base()
		{
		}

        public override bool Build()
        {
            this.task = Common.FindTask("Tutorial04", 3);
			if ( this.task == null )
				return false;

			this.world = Common.FindWorld("Mapleroad_12Tsnailpark_0");
			if ( this.world == null )
				return false;

            return true;
        }

		public override bool IsActive()
		{
			if (! Common.CheckWorld(this.world) ) return false;
			if (!Common.CheckQuestComplete(this.task)) return false;
			return true;
		}

		public override bool IsComplete()
		{
			if (Common.CheckRaceType(Common.Adventurer) == false ) return true;
			// Like N12_Self, this holds the state while the reward popup is open, even after the
			// task has passed.
			if (Common.CheckActiveQuestRewardPopup()) return false;			
            if (Common.CheckQuestPass(this.task)) return true;

			return false;
		}

		public override void OnEntry()
		{
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIJump();
			Common.ShowMainUIMenuBag();
			Common.ShowMainUIPotion();

            Common.StartCoroutine(TalkSelf());
        }

		public override void OnExit()
		{

		}

		public override void OnSelectComplete(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
			NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.TUTORIAL_02_04_COMPLETE);
		}

		public override void OnUpdate()
		{
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideMainUIMenuVertical();
			Common.HideAllWarp();
		}
		private System.Collections.IEnumerator TalkSelf()
		{
			NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;

			yield return new UnityEngine.WaitForSeconds(1.0f);

			Common.TalkSelf(true);

			yield break;
		}

	} // End of class N08_Self

	/// <summary>
	/// Self-talk that starts Tutorial05 step 1. It is active while the task is in the start status,
	/// opens the dialog after one second, and sends TUTORIAL_02_05_ACCEPT when the page is
	/// accepted.
	/// </summary>
	public class N09_Self : State
	{
		private Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task;
        private Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world;

		public N09_Self ()
			: base()
		{
		}

        public override bool Build()
        {
            this.task = Common.FindTask("Tutorial05", 1);
			if ( this.task == null )
				return false;

			this.world = Common.FindWorld("Mapleroad_12Tsnailpark_0");
			if ( this.world == null )
				return false;

            return true;
        }

		public override bool IsActive()
		{
			if (! Common.CheckWorld(this.world) ) return false;
			if (!Common.CheckQuestStart(this.task)) return false;
			return true;
		}

		public override bool IsComplete()
		{
			if (Common.CheckRaceType(Common.Adventurer) == false ) return true;
            if (Common.CheckQuestPass(this.task)) return true;
            // Accepting moves the task to process, which ends the state, as does a pass.
            if (Common.CheckQuestProcess(this.task)) return true;

			return false;
		}

		public override void OnEntry()
		{
			Common.HideMainUI();
			Common.ShowMainUIStatus();
			Common.ShowMainUIJump();
			Common.ShowMainUIMenuBag();
			Common.ShowMainUIPotion();
            Common.StartCoroutine(TalkSelf());
        }

		public override void OnExit()
		{
        }

		public override void OnSelectAccept(ClientLogic.Table.NXml.Quest.Task.Page page)
		{
			NGameObject.NTapjoy.UserFunnel.TrackEvent(NGameObject.NTapjoy.UserFunnel.TUTORIAL_02_05_ACCEPT);
		}

		public override void OnUpdate()
		{
			Common.HideSelfQuestIcon();
			Common.HideQuestDialogCloseButton();
			Common.HideMainUIMenuVertical();
			Common.HideAllWarp();
		}
		private System.Collections.IEnumerator TalkSelf()
		{
			yield return new UnityEngine.WaitForSeconds(1.0f);
			Common.TalkSelf(true);

			yield break;
		}

	} // End of class N09_Self
}
