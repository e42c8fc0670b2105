/*
 * Opens the shortcut registration popup that lists the user's bag items which restore health, for
 * a pet HP potion slot that already holds an item. A long press, or a release that did not follow
 * a long press, calls ShowShortcutsRegistList. That method starts loading the popup and at once
 * fills its DicSlot from the bag. The load callbacks then show the init-slot button with an HP
 * TouchPotionItem handler, bind Close, and build the list sized from DicSlot.Count.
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
    public class HpPotion : IHandler
    {
        public HpPotion()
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
        /// OnUp reads LongDown on the pet group's HP ItemButton. After a long press, OnLongDown has
        /// already asked for the list, so the release returns early.
        /// </summary>
        public void OnUp()
        {
            NGameObjectPair.Field field = NGameObjectPair.Static.Instance.Field;

            UIBase.NComponent.CUIButton ItemRegistButton = field.Suit.Control.suit.PetGroup.HPPotionStatus.ItemButton;
            if (ItemRegistButton.LongDown)
            {
                return;
            }

            ShowShortcutsRegistList();
        }
		#endregion
		
		/// <summary>
		/// The slot dictionary is built right after the load starts, and the load callbacks size
		/// the list from DicSlot.Count.
		/// </summary>
		private void ShowShortcutsRegistList()
		{
			NGameObjectPair.Field field = NGameObjectPair.Static.Instance.Field;

			// If a registration popup is already held, nothing happens, so only one such popup
			// exists at a time.
			if (field.ShortcutsRegistPopup != null)
			{
				return;
			}
			
			field.ShortcutsRegistPopup = NGameFunctionPair.NResource.NUI.Loader<NGameFieldControl.ShortcutsRegistPopup>.Load(LoadCompleteShortcutsRegistPopup);
			
			Dictionary<int, NGameFieldControl.ShortcutsRegistPopup.Slot> DicSlot = field.ShortcutsRegistPopup.DicSlot;
			// The popup's dictionary is cleared before refilling, so entries from an earlier
			// opening are dropped.
			DicSlot.Clear();
			
			foreach (KeyValuePair<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight, Logic.NFeature.NProperty.Bag.Sort> pair in Logic.Static.Entity.User.Bag.SortTree)
			{
                bool isPotion = false;
                int healPoint = 0;

                // An item counts as a potion when it has Potion or Elixir data. When both exist,
                // the elixir's HealthPercent replaces the potion's Health, so Health 50 with
                // HealthPercent 0 ends up at 0 and is skipped.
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

                // Entries whose chosen heal value is 0 are left out; for example, a potion with
                // Health 0 and no elixir data.
                if (healPoint == 0)
                {
                    continue;
                }
				
				// Every item instance in the sorted group gets its own slot, so two stacks of the
				// same potion give two entries that share one flyweight.
				foreach (Logic.NFeature.Item feature in pair.Value)
				{
					NGameFieldControl.ShortcutsRegistPopup.Slot slot = new NGameFieldControl.ShortcutsRegistPopup.Slot();

					slot.ItemNo = feature.Base.ItemNo;
					slot.Flyweight = pair.Key.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
					
					// Items without period data are treated as not expired.
					if (feature.Period != null)
					{
						slot.IsExpired = feature.Period.IsExpire;
					}
					else
					{
						slot.IsExpired = false;
					}
					
					// Each key is the count before adding, which gives consecutive keys 0, 1, 2
					// and so on in the order items are visited.
					DicSlot.Add(DicSlot.Count, slot);
				}
			}

			// The same dictionary object is assigned back, and then the popup's SortOrder step
			// runs over the filled entries.
			field.ShortcutsRegistPopup.DicSlot = DicSlot;
						
			NGameFunctionPair.NUI.ShortcutsRegistPopup.SortOrder();
		}
		
		/// <summary>
		/// Typed callback: it asserts that it received the popup the field holds and leaves the
		/// control disabled. It shows the init-slot button wired to the HP shortcut index and binds
		/// Close. It then creates one list entry per DicSlot entry with an HP touch handler and
		/// sets the shown data.
		/// </summary>
		private static void LoadCompleteShortcutsRegistPopup(NGameFieldControl.ShortcutsRegistPopup objectControl)
		{
			NGameObjectPair.Field field = NGameObjectPair.Static.Instance.Field;
			Trace.Assert(objectControl == field.ShortcutsRegistPopup);
			
			field.ShortcutsRegistPopup.Control.Enable(false);

            field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(true);
            field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(false);
            field.ShortcutsRegistPopup.Control.InitSlotButton.Handler = new NShortcutRegistPopup.TouchPotionItem((int)NGameFunctionPair.ShortcutPotion.Index.HP);
            field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NShortcutRegistPopup.Close();
			
			NGameFunctionPair.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NShortcutRegistPopup.TouchPotionItem((int)NGameFunctionPair.ShortcutPotion.Index.HP));
			NGameFunctionPair.NUI.ShortcutsRegistPopup.SetShownListData();
		}

		/// <summary>
		/// Resource-context overload: it passes the loaded object and context to
		/// field.LoadCompleteUI first, then performs the same setup as the typed overload and
		/// finishes with Common.SetFont.
		/// </summary>
		private static void LoadCompleteShortcutsRegistPopup(Object obj, NGameResource.IContext context)
        {
            NGameObjectPair.Field field = NGameObjectPair.Static.Instance.Field;

            field.LoadCompleteUI(obj, context);

            field.ShortcutsRegistPopup.Control.Enable(false);

            field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(true);
            field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(false);
            field.ShortcutsRegistPopup.Control.InitSlotButton.Handler = new NShortcutRegistPopup.TouchPotionItem((int)NGameFunctionPair.ShortcutPotion.Index.HP);
            field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NShortcutRegistPopup.Close();

            NGameFunctionPair.NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, new NShortcutRegistPopup.TouchPotionItem((int)NGameFunctionPair.ShortcutPotion.Index.HP));
            NGameFunctionPair.NUI.ShortcutsRegistPopup.SetShownListData();

            Common.SetFont(field.ShortcutsRegistPopup.Control);
        }
	}
}
