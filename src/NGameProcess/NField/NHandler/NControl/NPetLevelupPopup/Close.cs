/*
 * Close button of the pet level-up popup. It puts the OK button's visuals back to the Basic state,
 * then unloads the popup and nulls field.PetLevelupPopup.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetLevelupPopup
{
    public class Close : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp()
        {
            // Basic is shown and Flash hidden while the popup object is still loaded. These
            // changes are made before the unload below.
            NGameObject.NObject.Static.Instance.Field.PetLevelupPopup.Control.OkButton.Basic.SetActive(true);
            NGameObject.NObject.Static.Instance.Field.PetLevelupPopup.Control.OkButton.Flash.SetActive(false);



            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;



            // The popup is unloaded, then its slot is cleared so the popup reads as closed.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetLevelupPopup>.Unload(field.PetLevelupPopup);
            field.PetLevelupPopup = null;
        }

        #endregion

    }

}
