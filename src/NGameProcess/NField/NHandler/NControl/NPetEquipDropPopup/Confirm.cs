/*
 * Confirm button of the pet equip drop popup. It sends QA_UninstallPetEquipItem for the popup's
 * pet slot, then unloads the popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetEquipDropPopup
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



            byte petSlotIndex = field.PetEquipDropPopup.PetSlotIndex;
            // Only the slot index is sent; unlike the install requests, no item number goes with
            // it.
            Logic.NPerform.NGame.NItem.QA_UninstallPetEquipItem.Send(petSlotIndex);



            // The popup is closed right after the request is sent, not after a reply.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetEquipDropPopup>.Unload(field.PetEquipDropPopup);
            field.PetEquipDropPopup = null;
        }

        #endregion

    }

}
