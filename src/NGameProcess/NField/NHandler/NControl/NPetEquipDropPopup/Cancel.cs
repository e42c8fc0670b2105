/*
 * Cancel button of the pet equip drop popup. It unloads the popup and nulls
 * field.PetEquipDropPopup, sending nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetEquipDropPopup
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



            // Unload takes the current reference, so the slot can be cleared only afterwards.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetEquipDropPopup>.Unload(field.PetEquipDropPopup);
            field.PetEquipDropPopup = null;
        }

        #endregion

    }

}
