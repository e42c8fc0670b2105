/*
 * Cancel button of the pet period extension popup. It unloads the popup and nulls
 * field.PetExtendPeriodPopup, sending nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetExtendPeriodPopup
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



            // The popup is unloaded first, then its slot is cleared so the popup reads as closed.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetExtendPeriodPopup>.Unload(field.PetExtendPeriodPopup);
            field.PetExtendPeriodPopup = null;
        }

        #endregion

    }

}
