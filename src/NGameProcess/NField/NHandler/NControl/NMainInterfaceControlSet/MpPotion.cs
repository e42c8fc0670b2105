/*
 * Handles touches on the main interface's MP potion slot when it holds a registered item, either
 * using that item or opening the shortcut registration popup. A tap (OnUp) looks up quick slot key
 * 0x01 in the bag's sort tree and runs a potion or elixir command for the first item the player's
 * level allows. A long press, or a tap with no usable registration, calls ShowShortcutsRegistList.
 * That method creates the popup through the resource loader and fills its DicSlot with one entry
 * per mana-giving potion or elixir type in the bag. The load callbacks then wire the popup's
 * buttons and build the list from DicSlot.Count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
	public class MpPotion : NBase.NObject.IHandler
	{
		#region IHandler 멤버

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
			ShowShortcutsRegistList();
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			UIBase.NComponent.CUIButton button = field.MainInterface.Control.ControlContainer.MPPotionSlot.ActiveButton;
			// A long press has already opened the popup through OnLongDown, so the release that
			// ends it must not also use the item.
			if (button.LongDown) return;

			// With no quick slot entry under key 0x01 nothing is registered, so the player gets
			// the popup instead.
			if (!Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(0x01))
			{
				ShowShortcutsRegistList();
				return;
			}

			// The registered key may name an item type the bag no longer holds, such as after the
			// last one was used up; that case also falls back to the popup.
			if (!Logic.Static.Entity.User.Bag.SortTree.ContainsKey(Logic.Static.Entity.User.QuickSlot.ItemTree[0x01]))
			{
				ShowShortcutsRegistList();
				return;
			}

			foreach (Logic.NFeature.Item item in Logic.Static.Entity.User.Bag.SortTree[Logic.Static.Entity.User.QuickSlot.ItemTree[0x01]])
			{
				int needLevel = 0;
				Logic.NPerform.ICommand command = null;
				// Potion and elixir are checked in turn, so if both were present the elixir's
				// level and command would win.
				if (!item.Base.Flyweight.Potion.Null)
				{
					needLevel = item.Base.Flyweight.Potion.Level;
					command = new Logic.NPerform.NGame.NItem.CQ_UsePotion(item.Base.ItemNo);
				}
				if (!item.Base.Flyweight.Elixir.Null)
				{
					needLevel = item.Base.Flyweight.Elixir.Level;
					command = new Logic.NPerform.NGame.NItem.QA_UseElixir(item.Base.ItemNo);
				}

				// Example: with needLevel 30 and player level 25, 25 < 30, so the notice is shown
				// with 30 formatted into the language text and the loop moves on to the next item
				// in the group.
				if (Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value < needLevel)
				{
					// UsePotion_NotEnoughLevel
					string msgID = "UsePotion_NotEnoughLevel";
					ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight message = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode(msgID);
					ClientLogic.Table.NFlyweight.NMessage.MessageType.Flyweight messageType = message.MessageType.Flyweight;

					ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight languageFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(msgID);
					string msg = string.Format(languageFlyweight.Msg.Value, needLevel);
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(msg, messageType);
					continue;
				}

				// The break means at most one item is used per tap: the first that passes the
				// level check.
				command.Execute();
				break;
			}
		}

		#endregion

		#region IField 멤버
		private void ShowShortcutsRegistList()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// An existing popup means one is already open or loading; returning keeps a second one
			// from replacing it in the field.
			if (field.ShortcutsRegistPopup != null) return;
			field.ShortcutsRegistPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ShortcutsRegistPopup>.Load(LoadCompleteShortcutsRegistPopup);
			Dictionary<int, NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot> dicSlot = field.ShortcutsRegistPopup.DicSlot;
			// The dictionary belongs to the popup object and is cleared so entries from an earlier
			// opening do not remain.
			dicSlot.Clear();
			foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Logic.NFeature.NProperty.Bag.Sort> item in Logic.Static.Entity.User.Bag.SortTree)
			{
				bool potionElixir = false;
				int manaValue = 0;
				if (!item.Key.Potion.Null)
				{
					potionElixir = true;
					manaValue = item.Key.Potion.Mana;
				}
				// As with use, the elixir's ManaPercent overrides the potion's Mana if both are
				// set.
				if (!item.Key.Elixir.Null)
				{
					potionElixir = true;
					manaValue = item.Key.Elixir.ManaPercent;
				}

				if (!potionElixir) continue;
				// Entries with a mana value of zero are left out, so only items that give mana
				// appear.
				if (manaValue == 0) continue;

				ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight reference = item.Key.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				foreach (Logic.NFeature.Item subItem in item.Value)
				{
					NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot slot = new NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot();
					slot.ItemNo = subItem.Base.ItemNo;
					slot.Flyweight = reference;
					slot.StackCount = item.Value.StackCount;
					if (subItem.Period != null)
					{
						slot.IsExpired = subItem.Period.IsExpire;
					}
					else
					{
						slot.IsExpired = false;
					}
					// Keys follow the insertion count, so three matching item types get keys 0, 1
					// and 2. The break adds only the group's first item, with StackCount taken
					// from the whole group.
					dicSlot.Add(dicSlot.Count, slot);
					break;
				}
			}

			field.ShortcutsRegistPopup.DicSlot = dicSlot;
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SortOrder();
		}

		/// <summary>
		/// Load callback that sets up the popup. The InitSlotButton gets a TouchPotionItem(1)
		/// handler and the close button a Close handler. The list is then created with one entry
		/// per DicSlot slot before SetShownListData fills it.
		/// </summary>
		private static void LoadCompleteShortcutsRegistPopup(NGameObject.NObject.NField.NControl.ShortcutsRegistPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Asserts that the loaded control is the popup stored in the field by
			// ShowShortcutsRegistList.
			Swift.Infra.Trace.Assert(objectControl == field.ShortcutsRegistPopup);
			field.ShortcutsRegistPopup.Control.Enable(false);

			field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(true);
			field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(false);

			field.ShortcutsRegistPopup.Control.InitSlotButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPotionItem(1);
			field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.Close();
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPotionItem(1));
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();
		}


		/// <summary>
		/// Overload that takes the raw loaded object and its context. It first hands them to
		/// field.LoadCompleteUI, then does the same setup and finally applies fonts through
		/// Common.SetFont.
		/// </summary>
		private static void LoadCompleteShortcutsRegistPopup(UnityEngine.Object obj, NGameObject.NResource.IContext context)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			field.LoadCompleteUI(obj, context);
			field.ShortcutsRegistPopup.Control.Enable(false);

			field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(true);
			field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(false);

			field.ShortcutsRegistPopup.Control.InitSlotButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPotionItem(1);
			field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.Close();
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup.TouchPotionItem(1));
			NGameProcess.NField.NFunction.NUI.ShortcutsRegistPopup.SetShownListData();
			Common.SetFont(field.ShortcutsRegistPopup.Control);
		}
		#endregion
	}
}
