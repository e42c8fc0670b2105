/*
 * Opens the health-item shortcut registration popup for a pet HP potion slot that holds no item. A
 * long press, or a release not following one, calls ShowShortcutsRegistList. That method starts
 * the load and fills DicSlot with each bag item that restores health. The load callbacks bind
 * Close and build the list with an HP TouchPotionItem handler. Unlike the filled-slot handler, the
 * callbacks hide the init-slot button and show InitSlotDisable, and they give the init-slot button
 * no handler.
 */
using System.Collections.Generic;
using Swift.Infra;
using UnityEngine;
using NBase.NObject;

using NGameFieldControl = NGameObject.NObject.NField.NControl;
using NGameResource = NGameObject.NResource;
using NGameObjectPair = NGameObject.NObject;
using NGameFunctionPair = NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPet
{
    public class HpPotionEmpty : IHandler
    {
        public HpPotionEmpty()
        {
        }

        #region IHandler Members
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

        /// <summary>
        /// The long-press check reads ItemRegistButton, the button of the empty HP slot, rather
        /// than ItemButton. A release after a long press returns because OnLongDown already asked
        /// for the list.
        /// </summary>
        public void OnUp()
        {
            NGameObjectPair.Field field = NGameObjectPair.Static.Instance.Field;

            UIBase.NComponent.CUIButton ItemRegistButton = field.Suit.Control.suit.PetGroup.HPPotionStatus.ItemRegistButton;
            if (ItemRegistButton.LongDown)
            {
                return;
            }

            ShowShortcutsRegistList();
        }
		#endregion
		
		/// <summary>
		/// This method returns at once if a registration popup is already held. Otherwise it starts
		/// the load and fills the popup's slot dictionary immediately, so the callbacks can size
		/// the list from DicSlot.Count.
		/// </summary>
		private void ShowShortcutsRegistList()
		{
			NGameObjectPair.Field field = NGameObjectPair.Static.Instance.Field;

			if (field.ShortcutsRegistPopup != null)
			{
				return;
			}
			
			field.ShortcutsRegistPopup = NGameFunctionPair.NResource.NUI.Loader<NGameFieldControl.ShortcutsRegistPopup>.Load(LoadCompleteShortcutsRegistPopup);
			
			Dictionary<int, NGameFieldControl.ShortcutsRegistPopup.Slot> DicSlot = field.ShortcutsRegistPopup.DicSlot;
			// Clearing drops entries left from an earlier opening before the bag is scanned again.
			DicSlot.Clear();
			
			foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Logic.NFeature.NProperty.Bag.Sort> pair in Logic.Static.Entity.User.Bag.SortTree)
			{
                bool isPotion = false;
                int healPoint = 0;

                // Potion or Elixir data marks an item as a potion. Elixir HealthPercent, when
                // present, overrides Potion Health.
                if (!pair.Key.Potion.Null)
                {
                    isPotion = true;
                    healPoint = pair.Key.Potion.Health;
                }

                if (!pair.Key.Elixir.Null)
                {
                    isPotion = true;
                    healPoint = pair.Key.Elixir.HealthPercent;
                }

                if (!isPotion)
                {
                    continue;
                }

                // A chosen heal value of 0 excludes the item, so an item whose only data is a
                // potion with Health 0 never appears.
                if (healPoint == 0)
                {
                    continue;
                }

				// Each item instance in the group becomes a separate slot that carries its item
				// number and the client-side flyweight.
				foreach (Logic.NFeature.Item feature in pair.Value)
				{
					NGameFieldControl.ShortcutsRegistPopup.Slot slot = new NGameFieldControl.ShortcutsRegistPopup.Slot();

					slot.ItemNo = feature.Base.ItemNo;
					slot.Flyweight = pair.Key.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
					
					// A null Period counts as not expired.
					if (feature.Period != null)
					{
						slot.IsExpired = feature.Period.IsExpire;
					}
					else
					{
						slot.IsExpired = false;
					}
					
					// Using the current count as the key gives keys 0, 1, 2 and so on, with no
					// gaps, in visiting order.
					DicSlot.Add(DicSlot.Count, slot);
				}
			}

			field.ShortcutsRegistPopup.DicSlot = DicSlot;
						
			NGameFunctionPair.NUI.ShortcutsRegistPopup.SortOrder();
		}
		
		/// <summary>
		/// Typed callback: after asserting that the popup matches the field's popup, it keeps the
		/// control disabled before the list is built.
		/// </summary>
		private static void LoadCompleteShortcutsRegistPopup(NGameFieldControl.ShortcutsRegistPopup objectControl)
		{
			NGameObjectPair.Field field = NGameObjectPair.Static.Instance.Field;
			Trace.Assert(objectControl == field.ShortcutsRegistPopup);
			
			field.ShortcutsRegistPopup.Control.Enable(false);
			
			// With no item registered, the init-slot button is hidden, InitSlotDisable is shown,
			// and only Close gets a handler.
			field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(false);
			field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(true);
			
			field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NShortcutRegistPopup.Close();
			
			NGameFunctionPair.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NShortcutRegistPopup.TouchPotionItem((int)NGameFunctionPair.ShortcutPotion.Index.HP));
			NGameFunctionPair.NUI.ShortcutsRegistPopup.SetShownListData();
		}
		
		/// <summary>
		/// Resource-context overload: it runs field.LoadCompleteUI on the loaded object first, then
		/// does the same setup as the typed callback and applies Common.SetFont last.
		/// </summary>
		private static void LoadCompleteShortcutsRegistPopup(Object obj, NGameResource.IContext context)
        {
            NGameObjectPair.Field field = NGameObjectPair.Static.Instance.Field;

            field.LoadCompleteUI(obj, context);

            field.ShortcutsRegistPopup.Control.Enable(false);

            field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(false);
            field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(true);
            field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NShortcutRegistPopup.Close();

            NGameFunctionPair.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NShortcutRegistPopup.TouchPotionItem((int)NGameFunctionPair.ShortcutPotion.Index.HP));
            NGameFunctionPair.NUI.ShortcutsRegistPopup.SetShownListData();

            Common.SetFont(field.ShortcutsRegistPopup.Control);
        }
    }
}
