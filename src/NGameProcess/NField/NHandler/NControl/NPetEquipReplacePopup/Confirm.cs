/*
 * Confirm button of the pet equip replace popup. Like the equip confirm popup, it sends
 * CQ_InstallPetEquipItem for the stored slot and EquipItem, then clears the item and unloads the
 * popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetEquipReplacePopup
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



            // Both values are held by the popup; the replace case uses the same install request as
            // a first equip.
            Logic.NFeature.Item equipItem = field.PetEquipReplacePopup.EquipItem;



            byte petSlotIndex = field.PetEquipReplacePopup.PetSlotIndex;
            // The arguments are the deck slot, ItemNo and the item's package index value.
            Logic.NPerform.NGame.NItem.CQ_InstallPetEquipItem.Send(petSlotIndex
                , equipItem.Base.ItemNo
                , equipItem.Base.Flyweight.Package.Index.Value);

            // The item reference is dropped before the unload.
            field.PetEquipReplacePopup.EquipItem = null;



            // The popup closes right after sending, without waiting for the result.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetEquipReplacePopup>.Unload(field.PetEquipReplacePopup);
            field.PetEquipReplacePopup = null;
        }

        #endregion

    }

}
