/*
 * Opens the shortcut registration popup that lists the user's bag items which restore mana, for a
 * pet MP potion slot that already holds an item. ShowShortcutsRegistList is called on a long
 * press, or on a release that did not follow a long press. It starts the popup load and fills
 * DicSlot from the bag in the same call. The load callbacks show the init-slot button with an MP
 * TouchPotionItem handler, bind Close, and build the list from DicSlot.Count.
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
    public class MpPotion : IHandler
    {
        public MpPotion()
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
        /// OnUp checks LongDown on the pet group's MP ItemButton, so a release after a long press
        /// does not ask for the list a second time.
        /// </summary>
        public void OnUp()
        {
            NGameObjectPair.Field field = NGameObjectPair.Static.Instance.Field;

            UIBase.NComponent.CUIButton ItemRegistButton = field.Suit.Control.suit.PetGroup.MPPotionStatus.ItemButton;
            if (ItemRegistButton.LongDown)
            {
                return;
            }

            ShowShortcutsRegistList();
        }
		#endregion
		
		/// <summary>
		/// This method returns if a registration popup is already held. Otherwise it starts the
		/// load and fills the slot dictionary right away, and the callbacks size the list from
		/// DicSlot.Count.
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
			// The dictionary is cleared first, so no entries from an earlier opening remain.
			DicSlot.Clear();
			
			foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Logic.NFeature.NProperty.Bag.Sort> pair in Logic.Static.Entity.User.Bag.SortTree)
			{
                bool isPotion = false;
                int manaPoint = 0;

                // Potion Mana is taken first, and Elixir ManaPercent replaces it when elixir data
                // exists. For example, Mana 30 with no elixir is kept, while Mana 30 with
                // ManaPercent 0 becomes 0 and is skipped.
                if (!pair.Key.Potion.Null)
                {
                    isPotion = true;
                    manaPoint = pair.Key.Potion.Mana;
                }

                if (!pair.Key.Elixir.Null)
                {
                    isPotion = true;
                    manaPoint = pair.Key.Elixir.ManaPercent;
                }

                if (!isPotion)
                {
                    continue;
                }

                // Items that restore no mana, including potions with Mana 0 and no elixir data,
                // are excluded.
                if (manaPoint == 0)
                {
                    continue;
                }
				
				// One slot is made per item instance in the group, so separate stacks of one
				// potion each get an entry.
				foreach (Logic.NFeature.Item feature in pair.Value)
				{
					NGameFieldControl.ShortcutsRegistPopup.Slot slot = new NGameFieldControl.ShortcutsRegistPopup.Slot();

					slot.ItemNo = feature.Base.ItemNo;
					slot.Flyweight = pair.Key.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
					
					// An item with no period data is never marked as expired.
					if (feature.Period != null)
					{
						slot.IsExpired = feature.Period.IsExpire;
					}
					else
					{
						slot.IsExpired = false;
					}
					
					// Keys come from the current count, so they run 0, 1, 2 and so on without gaps
					// in visiting order.
					DicSlot.Add(DicSlot.Count, slot);
				}
			}

			// The same dictionary object is written back, and then the popup's SortOrder step
			// runs.
			field.ShortcutsRegistPopup.DicSlot = DicSlot;
						
			NGameFunctionPair.NUI.ShortcutsRegistPopup.SortOrder();
		}
		
		/// <summary>
		/// Typed callback: it asserts that the popup matches the field's popup and leaves the
		/// control disabled. It shows the init-slot button wired to the MP shortcut index, binds
		/// Close, and then creates the list and its shown data with an MP touch handler.
		/// </summary>
		private static void LoadCompleteShortcutsRegistPopup(NGameFieldControl.ShortcutsRegistPopup objectControl)
		{
			NGameObjectPair.Field field = NGameObjectPair.Static.Instance.Field;
			Trace.Assert(objectControl == field.ShortcutsRegistPopup);

            field.ShortcutsRegistPopup.Control.Enable(false);

            field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(true);
            field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(false);
            field.ShortcutsRegistPopup.Control.InitSlotButton.Handler = new NShortcutRegistPopup.TouchPotionItem((int)NGameFunctionPair.ShortcutPotion.Index.MP);
            field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NShortcutRegistPopup.Close();

            NGameFunctionPair.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NShortcutRegistPopup.TouchPotionItem((int)NGameFunctionPair.ShortcutPotion.Index.MP));
            NGameFunctionPair.NUI.ShortcutsRegistPopup.SetShownListData();
		}

        /// <summary>
        /// Resource-context overload: it first hands the object and context to
        /// field.LoadCompleteUI, then repeats the typed callback's setup and finishes with
        /// Common.SetFont.
        /// </summary>
        private static void LoadCompleteShortcutsRegistPopup(Object obj, NGameResource.IContext context)
        {
            NGameObjectPair.Field field = NGameObjectPair.Static.Instance.Field;

            field.LoadCompleteUI(obj, context);

            field.ShortcutsRegistPopup.Control.Enable(false);

            field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(true);
            field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(false);
            field.ShortcutsRegistPopup.Control.InitSlotButton.Handler = new NShortcutRegistPopup.TouchPotionItem((int)NGameFunctionPair.ShortcutPotion.Index.MP);
            field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NShortcutRegistPopup.Close();

            NGameFunctionPair.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NShortcutRegistPopup.TouchPotionItem((int)NGameFunctionPair.ShortcutPotion.Index.MP));
            NGameFunctionPair.NUI.ShortcutsRegistPopup.SetShownListData();

            Common.SetFont(field.ShortcutsRegistPopup.Control);
        }
	}
}
