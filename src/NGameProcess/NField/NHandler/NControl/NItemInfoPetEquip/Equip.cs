/*
 * Opens a pet slot selection popup for the item focused in the item info popup, so the player can
 * pick which pet gets the equipment. OnUp guards against a missing focus item or an already open
 * selection popup, then stores the focus item on the new popup. CallbackLoadComplete closes the
 * item info popup, puts the selection popup into equip-select mode and registers its close button
 * for back navigation. It then sets up every slot set from the user's pet deck. Slots without a
 * pet are covered and get no handler. Slots with a pet get a shared select handler, the pet's
 * icon, a plus marker when the item fits the pet, and the icon of any item already equipped.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip
{
using NGameObject;
using NGameProcess.NField.NHandler.NControl;
using NBase.NObject;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using Logic.NFeature;
using NGameProcess.NField.NFunction.NResource.NUI;
using Logic.NFeature.NProperty;
using UnityEngine;
using Static = NGameObject.NObject.Static;

public class Equip : IHandler
{
    public Equip()
    {
    }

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
        Field Field = Static.Instance.Field;
        Item FocusItem = Field.ItemInfoPopup.FocusItem;
        if (FocusItem == null)
            return;

        // Only one slot selection popup may exist at a time.
        if (Field.PetSlotSelectPopup != null)
            return;

        Field.PetSlotSelectPopup = Loader<PetSlotSelectPopup>.Load(CallbackLoadComplete);
        // The focus item is copied onto the new popup because the callback clears and unloads the
        // item info popup, and the slot loop later reads the item from here.
        Field.PetSlotSelectPopup.FocusItem = FocusItem;
    }

    private void CallbackLoadComplete(PetSlotSelectPopup objectControl)
    {
        Field Field = Static.Instance.Field;
        Swift.Infra.Trace.Assert(objectControl == Field.PetSlotSelectPopup);

        Field.ItemInfoPopup.FocusItem = null;
        Loader<ItemInfoPopup>.Unload(Field.ItemInfoPopup);
        Field.ItemInfoPopup = null;

        Field.PetSlotSelectPopup.Control.Enable();
        Field.PetSlotSelectPopup.Control.SetType(NGameObject.NControl.PetSlotSelectPopup.EType.EquipSelect);

        Field.PetSlotSelectPopup.Control.EquipSelect.CloseButton.Handler = new NPetSlotSelectPopup.Close();
        // Pushes the close button onto the back-button stack, so a back press can reach it.
        NGameObject.NControl.StackBackButton.Push(Field.PetSlotSelectPopup.Control.EquipSelect.CloseButton);

        // One handler instance is shared by all slots; slots are told apart by the return key set
        // on each of them below.
        NPetSlotSelectPopup.SelectEquipSlot select_pet_handler = new NPetSlotSelectPopup.SelectEquipSlot();

        foreach (NGameObject.NControl.NPetSlotSelectPopup.EquipSelect.SlotSet slot_set in Field.PetSlotSelectPopup.Control.EquipSelect.ListSlotSet)
        {
            Logic.NFeature.NProperty.PetDeck.Slot pet_slot;
            bool result = Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slot_set.Index, out pet_slot);
            // No pet in this slot: both buttons stay covered, the plus marker is hidden and no
            // handler is attached.
            if (result == false)
            {
                slot_set.PetButton.SetState(false, true);
                slot_set.PetCover.SetActive(true);

                slot_set.EquipButton.SetState(true, true);
                slot_set.EquipCover.SetActive(true);
                
                slot_set.EquipPlusObj.SetActive(false);
            }
            else
            {
                slot_set.EquipButton.SetReturnKey(slot_set.Index);
                slot_set.EquipButton.Handler = select_pet_handler;
                slot_set.PetCover.SetActive(false);
                slot_set.EquipCover.SetActive(false);
                // The plus marker is reset first, so only the check below can turn it on for this
                // slot.
                slot_set.EquipPlusObj.SetActive(false);
                slot_set.PetButton.SetState(true, true);

                Logic.NTable.NFlyweight.NItem.PetEquipCode.BinaryFlyweight equip_code =
                    pet_slot.item.Base.Flyweight.Pet.DummyCode.Pet.EquipCode;

                // The marker shows only when the pet has an equip code and the focused item's
                // EquipCodeTree contains that code; a null code always leaves it hidden.
                if (equip_code != null && Field.PetSlotSelectPopup.FocusItem.Base.Flyweight.PetEquip.EquipCodeTree.ContainsKey(equip_code))
                {
                    slot_set.EquipPlusObj.SetActive(true);
                }

                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight CostumeItem_Flyweight = pet_slot.item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                slot_set.PetIcon.SetSpriteCustomSize(CostumeItem_Flyweight.IconName, 2);
                
                // With nothing equipped, the slot keeps only the pet icon and the equip icon is
                // not set.
                if (pet_slot.item.Pet.EquipItemFlyweight == null)
                    continue;
                    
                ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight ItemFlyweight = pet_slot.item.Pet.EquipItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;    //! 미존재하는 경우가 있음

                slot_set.EquipButton.SetState(true, true);
                slot_set.EquipIcon.SetSpriteCustomSize(ItemFlyweight.IconName, 2);
            }
        }
    }
}

}
