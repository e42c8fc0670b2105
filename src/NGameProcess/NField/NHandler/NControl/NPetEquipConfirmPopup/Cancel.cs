/*
 * Cancel button of the pet equip confirmation popup. It clears the pending EquipItem, unloads the
 * popup and nulls field.PetEquipConfirmPopup.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetEquipConfirmPopup
{
    public class Cancel : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;



            // The pending item is cleared before the unload, while the popup object is still
            // reachable through the field.
            field.PetEquipConfirmPopup.EquipItem = null;



            // The slot is nulled after Unload so later code treats the popup as closed.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetEquipConfirmPopup>.Unload(field.PetEquipConfirmPopup);
            field.PetEquipConfirmPopup = null;
        }

        #endregion

    }

}
