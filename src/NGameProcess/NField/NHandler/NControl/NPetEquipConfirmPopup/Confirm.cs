/*
 * Confirm button of the pet equip confirmation popup. It sends CQ_InstallPetEquipItem for the
 * popup's pet slot and pending EquipItem, then clears the item and unloads the popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetEquipConfirmPopup
{
    public class Confirm : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;



            // EquipItem and PetSlotIndex are values the popup already holds; this handler only
            // reads them.
            Logic.NFeature.Item equipItem = field.PetEquipConfirmPopup.EquipItem;



            byte petSlotIndex = field.PetEquipConfirmPopup.PetSlotIndex;
            // The request carries the deck slot, the item's ItemNo and its package index value.
            Logic.NPerform.NGame.NItem.CQ_InstallPetEquipItem.Send(petSlotIndex
                , equipItem.Base.ItemNo
                , equipItem.Base.Flyweight.Package.Index.Value);

            // The item reference is dropped before the unload, as the Cancel handler also does.
            field.PetEquipConfirmPopup.EquipItem = null;



            // The popup is unloaded and its field slot nulled right after sending, without waiting
            // for a reply.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetEquipConfirmPopup>.Unload(field.PetEquipConfirmPopup);
            field.PetEquipConfirmPopup = null;
        }

        #endregion

    }

}
