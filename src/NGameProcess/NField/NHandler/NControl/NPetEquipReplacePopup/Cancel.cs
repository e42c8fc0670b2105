/*
 * Cancel button of the pet equip replace popup. It clears the pending EquipItem, unloads the popup
 * and nulls field.PetEquipReplacePopup.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetEquipReplacePopup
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



            // The pending item is cleared while the popup object can still be reached through the
            // field.
            field.PetEquipReplacePopup.EquipItem = null;



            // The slot is nulled after Unload so the popup reads as closed.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetEquipReplacePopup>.Unload(field.PetEquipReplacePopup);
            field.PetEquipReplacePopup = null;
        }

        #endregion

    }

}
