/*
 * Draws the pet slot selection inner popup, which lists the user's pet deck slots either to pick a
 * pet or to pick the pet for an equip item. Open starts loading the UI and stores the popup info.
 * LoadComplete runs later, closes the main item popup and fills the slots according to the info's
 * SlotType. Both modes push their close button on the back button stack. They give every slot
 * button one shared handler, told apart by a return key set to the slot index. Close drops the
 * info and unloads the UI.
 */
namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet.NDraw
{
    using System;
    using System.Linq;
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction.NResource;
    using NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NPetSlotSelectPopup;

    using UISlot = NGameObject.NControl.NItemPopupPetSlotSelectPopup.PetSelect.Slot;

    public class PetSlotSelectPopup : IDrawInnerPopup
    {
        public PetSlotSelectPopup()
        {
        }

        /// <summary>
        /// Returns early while a popup object exists, so a second Open neither reloads nor replaces
        /// the stored info.
        /// </summary>
        public void Open(NGameObject.NControl.NItemPopup.NData.Info info)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.ItemPopupPetSlotSelectPopup)
            {
                return;
            }

            // Info is set after Load returns, yet LoadComplete reads it and asserts the loaded
            // object equals this field, so the callback must not run before Load has returned.
            field.ItemPopupPetSlotSelectPopup = NResource.NUI.Loader<ItemPopupPetSlotSelectPopup>.Load(LoadComplete);
            field.ItemPopupPetSlotSelectPopup.Info = info;
        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // When the wrapper exists but its Control is still null, nothing is unloaded and the
            // field keeps its value, so a later Open still returns early.
            if ((null == field.ItemPopupPetSlotSelectPopup) ||
                (null == field.ItemPopupPetSlotSelectPopup.Control))
            {
                return;
            }

            field.ItemPopupPetSlotSelectPopup.Info = null;

            NResource.NUI.Loader<ItemPopupPetSlotSelectPopup>.Unload(field.ItemPopupPetSlotSelectPopup);
            field.ItemPopupPetSlotSelectPopup = null;
        }

        private void LoadComplete(ItemPopupPetSlotSelectPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.ItemPopupPetSlotSelectPopup);

            field.ItemPopupPetSlotSelectPopup.Control.Enable(true);

            // The main item popup closes only once this popup has finished loading.
            NFunction.NItemPopup.ItemPopup.Close();

            NGameObject.NControl.ItemPopupPetSlotSelectPopup.EType type = field.ItemPopupPetSlotSelectPopup.Info.ContentsData.PetSlotSelect.SlotType;
            // A SlotType other than PetSelect or EquipSelect leaves the popup enabled with no
            // slots drawn.
            if (NGameObject.NControl.ItemPopupPetSlotSelectPopup.EType.PetSelect == type)
            {
                this.OpenPetSelect(field.ItemPopupPetSlotSelectPopup);
            }
            else if (NGameObject.NControl.ItemPopupPetSlotSelectPopup.EType.EquipSelect == type)
            {
                this.OpenPetEquipSelect(field.ItemPopupPetSlotSelectPopup);
            }
        }

        private void OpenPetSelect(ItemPopupPetSlotSelectPopup petSlotSelectPopup)
        {
            petSlotSelectPopup.Control.SetType(NGameObject.NControl.ItemPopupPetSlotSelectPopup.EType.PetSelect);

            petSlotSelectPopup.Control.PetSelect.CloseButton.Handler = new Close();
            NGameObject.NControl.StackBackButton.Push(petSlotSelectPopup.Control.PetSelect.CloseButton);

            // One handler instance serves all slots; the return key set below tells it which slot
            // index was pressed.
            SelectSlot selectSlot = new SelectSlot();

            foreach (UISlot slot in petSlotSelectPopup.Control.PetSelect.ListSlot)
            {
                slot.Button.SetReturnKey(slot.Index);
                slot.Button.Handler = selectSlot;

                Logic.NFeature.NProperty.PetDeck.Slot slotData = null;
                bool result = Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(
                    slot.Index,
                    out slotData);
                // A slot index missing from the pet deck is drawn disabled with no icon; a present
                // one is enabled and shows the pet item's icon.
                if (false == result)
                {
                    slot.Button.SetState(false, true);
                }
                else
                {
                    slot.Button.SetState(true, true);
                    ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight petItemFlyweight =
                        slotData.item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                    slot.Icon.SetSpriteCustomSize(petItemFlyweight.IconName, 2);
                }
            }
        }

        private void OpenPetEquipSelect(ItemPopupPetSlotSelectPopup petSlotSelectPopup)
        {
            petSlotSelectPopup.Control.SetType(NGameObject.NControl.ItemPopupPetSlotSelectPopup.EType.EquipSelect);

            petSlotSelectPopup.Control.EquipSelect.CloseButton.Handler = new Close();
            NGameObject.NControl.StackBackButton.Push(petSlotSelectPopup.Control.EquipSelect.CloseButton);

            // Built with the popup info, so the handler receives the item this selection is for.
            SelectEquipSlot selectSlot = new SelectEquipSlot(petSlotSelectPopup.Info);

            foreach (NGameObject.NControl.NItemPopupPetSlotSelectPopup.EquipSelect.SlotSet slotSet in petSlotSelectPopup.Control.EquipSelect.ListSlotSet)
            {
                Logic.NFeature.NProperty.PetDeck.Slot slotData = null;
                bool result = Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(
                    slotSet.Index,
                    out slotData);
                // An empty deck slot shows both covers, hides the plus marker, and gets no return
                // key or handler on its equip button.
                if (false == result)
                {
                    slotSet.PetButton.SetState(false, true);
                    slotSet.PetCover.SetActive(true);
                    slotSet.EquipButton.SetState(true, true);
                    slotSet.EquipCover.SetActive(true);
                    slotSet.EquipPlusObj.SetActive(false);
                }
                else
                {
                    slotSet.EquipButton.SetReturnKey(slotSet.Index);
                    slotSet.EquipButton.Handler = selectSlot;

                    slotSet.PetCover.SetActive(false);
                    slotSet.EquipCover.SetActive(false);
                    // The plus marker is reset to hidden here and shown below only when it
                    // applies.
                    slotSet.EquipPlusObj.SetActive(false);

                    slotSet.PetButton.SetState(true, true);

                    // The marker appears when the pet's equip code, reached through its dummy
                    // code, is a key of the selected item's EquipCodeTree; a null code leaves it
                    // hidden.
                    Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight equipTypeFlyweight = slotData.item.Base.Flyweight.Pet.DummyCode.Pet.EquipCode;
                    if (null != equipTypeFlyweight && true == petSlotSelectPopup.Info.ItemFeature.Base.Flyweight.PetEquip.EquipCodeTree.ContainsKey(equipTypeFlyweight))
                    {
                        slotSet.EquipPlusObj.SetActive(true);
                    }

                    ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight petItemFlyweight =
                        slotData.item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                    slotSet.PetIcon.SetSpriteCustomSize(petItemFlyweight.IconName, 2);

                    // A pet with nothing equipped stops here with only its pet icon drawn; the
                    // equip button is not enabled and gets no icon.
                    if (null == slotData.item.Pet.EquipItemFlyweight)
                    {
                        continue;
                    }

                    ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight equipItemFlyweight =
                        slotData.item.Pet.EquipItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

                    slotSet.EquipButton.SetState(true, true);
                    slotSet.EquipIcon.SetSpriteCustomSize(equipItemFlyweight.IconName, 2);
                }
            }
        }
    }
}
