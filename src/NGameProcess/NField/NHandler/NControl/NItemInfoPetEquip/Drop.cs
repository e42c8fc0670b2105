/*
 * Handles release of the drop button in the pet equipment info popup, which works in one of two
 * ways. For a bag item, it switches the open item info popup into its drop view and fills the
 * icon, name and stack count from the focused item. Otherwise it reads the pet deck slot from the
 * selected tab of the suit's pet group. If that slot holds an equipped item, it starts loading a
 * pet equip drop popup. LoadCompleteDropPopup then closes the item info popup and attaches the
 * confirm and cancel handlers, and a non-null Field.PetEquipDropPopup stops a second load.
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
using NGameObject.NControl.NItemInfoPopup;
using Logic.NTable.NFlyweight.NMasterPiece;
using ClientLogic.Table.NFlyweight.NLanguage;
using UnityEngine;
using Static = NGameObject.NObject.Static;

public class Drop : IHandler
{
    public Drop()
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

    //! 열기
    public void OnUp()
    {
        EquipInfoPopupSet Control = Static.Instance.Field.ItemInfoPopup.Control.PetEquipPopup;
        // Bag branch: the drop reuses the current item info popup instead of loading a separate
        // popup.
        if (Control.IsBagItem == true)
        {
            Item FocusItem = Static.Instance.Field.ItemInfoPopup.FocusItem;
            if (FocusItem == null)
                return;

            NGameObject.NControl.ItemInfoPopup ItemInfoPopupControl = Static.Instance.Field.ItemInfoPopup.Control;
            // When the drop button is inactive, the popup is left exactly as it was, without
            // switching view.
            if (ItemInfoPopupControl.PetEquipPopup.DropButton.IsActive == false)
                return;

            // The type is switched before DropPopup's widgets are filled, so the drop view shows
            // with the data already in place.
            ItemInfoPopupControl.SetType(NGameObject.NControl.ItemInfoPopup.EType.Drop);

            // The client-side flyweight paired with the logic flyweight supplies the icon name and
            // the language key used for the item name.
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight item_Flyweight = FocusItem.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

            string item_name_full = item_Flyweight.IconName;
            string item_name = Language.Static.Instance.GetMessage(item_Flyweight.Language);

            ItemInfoPopupControl.DropPopup.ItemIcon.SetSpriteCustomSize(item_name_full, 2);
            ItemInfoPopupControl.DropPopup.ItemName.SetText(item_name, false);
            ItemInfoPopupControl.DropPopup.ItemCount.SetText(Item.GetStackCount(FocusItem), false);
            ItemInfoPopupControl.DropPopup.ItemGrade.Disable();
        }
        else
        {
            // Equipped branch: the item to drop is the one on the pet in the currently selected
            // deck slot.
            NGameObject.NControl.NTransactionSet.Pet equip_set = Static.Instance.Field.Suit.Control.suit.PetGroup;
            if (equip_set.gameObject.activeInHierarchy == false)
                return;

            // The selected tab index doubles as the deck slot key; tab 2, for example, looks up
            // slot 2.
            byte slot_index = (byte)equip_set.SelectedTab;

            Logic.NFeature.NProperty.PetDeck.Slot pet_deck_slot = null;
            bool pet_deck_slot_result = Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(slot_index, out pet_deck_slot);

            if (pet_deck_slot_result == false)
                return;

            // A pet with no equipped item has nothing to drop, so no popup opens.
            if (pet_deck_slot.item.Pet.EquipItemFlyweight == null)
                return;

            Field Field = Static.Instance.Field;
            // Only one pet equip drop popup may exist at a time.
            if (Field.PetEquipDropPopup != null)
                return;

            Field.PetEquipDropPopup = Loader<PetEquipDropPopup>.Load(LoadCompleteDropPopup);
            // Records which deck slot the new popup refers to.
            Field.PetEquipDropPopup.PetSlotIndex = slot_index;
        }
    }
    /// <summary>
    /// Runs as the load callback. It asserts the loaded object is the one stored on Field, closes
    /// and unloads the item info popup, then enables the drop popup with fresh handlers.
    /// </summary>
    public void LoadCompleteDropPopup(PetEquipDropPopup objectControl)
    {
        Field Field = Static.Instance.Field;
        Swift.Infra.Trace.Assert(objectControl == Field.PetEquipDropPopup);

        Field.ItemInfoPopup.Control.Disable();
        Field.ItemInfoPopup.FocusItem = null;

        Loader<ItemInfoPopup>.Unload(Field.ItemInfoPopup);
        // Clearing the reference after unloading keeps Field from pointing at an unloaded popup.
        Field.ItemInfoPopup = null;

        Field.PetEquipDropPopup.Control.Enable();
        Field.PetEquipDropPopup.Control.ConfirmButton.Handler = new NPetEquipDropPopup.Confirm();
        Field.PetEquipDropPopup.Control.CancelButton.Handler = new NPetEquipDropPopup.Cancel();
    }
}

}
