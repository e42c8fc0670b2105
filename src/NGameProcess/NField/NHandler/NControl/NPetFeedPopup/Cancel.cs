/*
 * Cancel button of the pet feed popup. It unloads the popup and nulls field.PetFeedPopup, sending
 * nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NPetFeedPopup
{

    /// <summary>

    /// 취소

    /// </summary>

    public class Cancel : NBase.NObject.IHandler
    {

        #region IHandler 멤버



        public void OnDown(){}



        public void OnLongDown(){}



        public void OnHover(){}



        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;



            // The popup is unloaded before its slot is cleared, since Unload receives the current
            // reference.
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PetFeedPopup>.Unload(field.PetFeedPopup);
            field.PetFeedPopup = null;
        }

        #endregion

    }
}
