/*
 * Opens the pet period-extension popup for the pet in the selected deck tab, and fills it with the
 * extension options that match that pet's period type. OnUp checks the tab and looks the slot up
 * in the user's pet deck. It refuses items whose period is infinite, and it starts loading the
 * popup only when none is held. It then stores the slot on the popup object that the field holds.
 * The LoadComplete callbacks read that stored slot to set the slot index, the pet icon, the OK and
 * Cancel handlers, and one list row per matching period entry.
 */
using Swift.Infra;
using UnityEngine;
using NBase.NObject;
using BinaryFlyweight = ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

using NGameFieldControl = NGameObject.NObject.NField.NControl;
using NGameResource = NGameObject.NResource;
using NGameObjectPair = NGameObject.NObject;
using NGameFunctionPair = NGameProcess.NField.NFunction;
using NLogic = Logic.NFeature.NProperty;
using NGameObjectControl = NGameObject.NControl;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetPet
{
	/// <summary>
	/// Only OnUp reacts; the press, long-press and hover callbacks are empty.
	/// </summary>
	public class ExtendPeriod : IHandler
	{
		public ExtendPeriod()
		{
		}

		#region IHandler Members
		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}
		
		public void OnUp()
		{
			NGameObjectControl.NTransactionSet.Pet pet = NGameObjectPair.Static.Instance.Field.Suit.Control.suit.PetGroup;

            // A selected tab equal to SlotMax is never looked up, so the handler does nothing.
            if(pet.SelectedTab == NGameObjectControl.NTransactionSet.Pet.ETab.SlotMax)
            {
                return;
            }

            // The tab's enum value is used directly as the slot key, so a tab value of 2 looks up
            // key 2 in SlotTree.
            byte tabIndex = (byte)pet.SelectedTab;
            NLogic.PetDeck.Slot sSlot;
            // The TryGetValue result is ignored. A missing key leaves sSlot null, and the next
            // check catches that just as it catches a key stored with a null slot.
            Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(tabIndex, out sSlot);
            if (sSlot == null)
            {
                return;
            }

            // Items with an infinite period cannot be extended, so the user gets a system message
            // keyed by this string instead of the popup.
            if (sSlot.item.Period.IsInfinite)
            {
                NGameFunctionPair.NUI.SystemMessage.Notify("Pet_CantExtendInfinityItem");
                return;
            }

            NGameObjectPair.Field field = NGameObjectPair.Static.Instance.Field;

            // A popup that the field already holds blocks a second load, so repeated taps do not
            // stack popups.
            if (field.PetExtendPeriodPopup != null)
            {
                return;
            }

            // The slot is stored on the popup object right after Load returns. Both completion
            // callbacks read slot.offset and slot.item from it, so the popup has to carry the slot
            // before they run.
            field.PetExtendPeriodPopup = NGameFunctionPair.NResource.NUI.Loader<NGameFieldControl.PetExtendPeriodPopup>.Load(LoadComplete);
            field.PetExtendPeriodPopup.slot = sSlot;
        }
		#endregion
		
		/// <summary>
		/// Typed completion callback that fills the loaded popup from the stored slot after
		/// asserting that the control passed in is the one the field holds. Unlike the other
		/// overload, it calls neither LoadCompleteUI nor Common.SetFont.
		/// </summary>
		private void LoadComplete(NGameFieldControl.PetExtendPeriodPopup objectControl)
        {
            NGameObjectPair.Field field = NGameObjectPair.Static.Instance.Field;
            Trace.Assert(objectControl == field.PetExtendPeriodPopup);

            field.PetExtendPeriodPopup.Control.Enable(true);

            NGameObjectControl.PetExtendPeriodPopup petExtendPeriodPopup = NGameObjectPair.Static.Instance.Field.PetExtendPeriodPopup.Control;
            // The popup keeps the deck slot's offset as its SlotIndex.
            petExtendPeriodPopup.SlotIndex = field.PetExtendPeriodPopup.slot.offset;

            petExtendPeriodPopup.Enable(true);

            field.PetExtendPeriodPopup.Control.OkButton.Handler = new NPetExtendPeriodPopup.Ok();
            field.PetExtendPeriodPopup.Control.CancelButton.Handler = new NPetExtendPeriodPopup.Cancel();
            
            // The slot item's flyweight pair is cast to the client-side item table type to reach
            // its icon name. The sprite is then set with a custom size argument of 2.
            BinaryFlyweight petFlyweight = (BinaryFlyweight)field.PetExtendPeriodPopup.slot.item.Base.Flyweight.pair;
            petExtendPeriodPopup.PetIcon.SetSpriteCustomSize(petFlyweight.IconName , 2);
            
            // Rows and the current selection are cleared first, so a reopened popup shows no
            // leftover rows or earlier choice.
            petExtendPeriodPopup.PeriodList.RemoveAll();
            petExtendPeriodPopup.SelectPeriod = null;

            // Every LabelPeriod table entry is visited, but only those whose Type matches the
            // pet's PeriodType become rows. For example, with three entries of which two share the
            // pet's type, two rows are added in container order.
            foreach (Swift.Infra.NFlyweight.AFlyweight af in Logic.NTable.NFlyweight.NItem.LabelPeriod.Static.Instance.Container)
            {
                Logic.NTable.NFlyweight.NItem.LabelPeriod.Flyweight flyweight = af as Logic.NTable.NFlyweight.NItem.LabelPeriod.Flyweight;

                if (flyweight.Type.Flyweight != field.PetExtendPeriodPopup.slot.item.Base.Flyweight.Pet.PeriodType)
                { 
                    continue;
                }

                // Each row keeps its period flyweight and gets a SelectPeriod handler, with the
                // row itself registered as its button's return key.
                NGameObjectControl.NPetExtendPeriodPopup.PeriodItem periodItem = petExtendPeriodPopup.PeriodList.Add(new UIBase.NComponent.NList.ListItem(), true) as NGameObjectControl.NPetExtendPeriodPopup.PeriodItem;
                periodItem.PeriodFlyweight = flyweight;
                periodItem.Button.Handler = new NPetExtendPeriodPopup.SelectPeriod();
                periodItem.Button.SetReturnKey(periodItem);
                // The cost text is the raw money value from the table, with no formatting, so 1500
                // shows as 1500.
                periodItem.CostValue.SetText(flyweight.ExtendCost.Money.Value.ToString(), false);

                string periodString = string.Empty;
                // An infinite extension shows the fixed unlimited label. Otherwise the day count
                // is followed by the day suffix string, so Day 30 gives 30 plus that suffix.
                if (flyweight.ExtendDate.Infinite.Value)
                {
                    periodString = "무제한";
                }
                else
                {
                    periodString = flyweight.ExtendDate.Day.Value.ToString() + "일";
                }

                periodItem.PeriodText.SetText(periodString, false);
            }
        }
		
		/// <summary>
		/// Resource-context overload: it first hands the loaded object and its context to
		/// field.LoadCompleteUI. It then repeats the same filling steps as the typed overload and
		/// ends by applying Common.SetFont to the popup control.
		/// </summary>
		private void LoadComplete(Object obj, NGameResource.IContext context)
		{
			NGameObjectPair.Field field = NGameObjectPair.Static.Instance.Field;
			
			field.LoadCompleteUI(obj, context);
			
			field.PetExtendPeriodPopup.Control.Enable(true);
			
			NGameObjectControl.PetExtendPeriodPopup petExtendPeriodPopup = NGameObjectPair.Static.Instance.Field.PetExtendPeriodPopup.Control;
			petExtendPeriodPopup.SlotIndex = field.PetExtendPeriodPopup.slot.offset;

            petExtendPeriodPopup.Enable(true);
			
			field.PetExtendPeriodPopup.Control.OkButton.Handler = new NPetExtendPeriodPopup.Ok();
			field.PetExtendPeriodPopup.Control.CancelButton.Handler = new NPetExtendPeriodPopup.Cancel();
			
			BinaryFlyweight petFlyweight = (BinaryFlyweight)field.PetExtendPeriodPopup.slot.item.Base.Flyweight.pair;
			petExtendPeriodPopup.PetIcon.SetSpriteCustomSize(petFlyweight.IconName , 2);
			
			petExtendPeriodPopup.PeriodList.RemoveAll();
            petExtendPeriodPopup.SelectPeriod = null;

			// The same filter applies here: rows appear only for LabelPeriod entries that share
			// the pet's PeriodType.
			foreach (Swift.Infra.NFlyweight.AFlyweight af in Logic.NTable.NFlyweight.NItem.LabelPeriod.Static.Instance.Container)
			{
				Logic.NTable.NFlyweight.NItem.LabelPeriod.Flyweight flyweight = af as Logic.NTable.NFlyweight.NItem.LabelPeriod.Flyweight;

				if (flyweight.Type.Flyweight != field.PetExtendPeriodPopup.slot.item.Base.Flyweight.Pet.PeriodType)
				{
					continue;
				}
				
				NGameObjectControl.NPetExtendPeriodPopup.PeriodItem periodItem = petExtendPeriodPopup.PeriodList.Add(new UIBase.NComponent.NList.ListItem(), true) as NGameObjectControl.NPetExtendPeriodPopup.PeriodItem;
				periodItem.PeriodFlyweight = flyweight;
				periodItem.Button.Handler = new NPetExtendPeriodPopup.SelectPeriod();
				periodItem.Button.SetReturnKey(periodItem);
				periodItem.CostValue.SetText(flyweight.ExtendCost.Money.Value.ToString(), false);

                string periodString = string.Empty;
                if (flyweight.ExtendDate.Infinite.Value)
                {
                    periodString = "무제한";
                }
                else
                {
                    periodString = flyweight.ExtendDate.Day.Value.ToString() + "일";
                }

                periodItem.PeriodText.SetText(periodString, false);
			}

			Common.SetFont(field.PetExtendPeriodPopup.Control);
		}
	}
}
