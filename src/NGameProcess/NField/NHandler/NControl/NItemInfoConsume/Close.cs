/*
 * Handles release of the consumable item info popup's close button: it clears the focused item,
 * unloads the popup through the UI loader and drops the field's reference to it.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoConsume
{
    public class Close : NBase.NObject.IHandler
    {
        public Close()
        {
        }

        #region IButton
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            var fieldControl = NGameObject.NObject.Static.Instance.Field;
            var ItemInfoPopupControl = fieldControl.ItemInfoPopup.Control;
            var fieldObject = NGameObject.NObject.Static.Instance.Field;
            // The focus is cleared before unloading, and the field's reference is cleared after it
            // so nothing keeps the unloaded popup.
            fieldObject.ItemInfoPopup.FocusItem = null;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(fieldObject.ItemInfoPopup);
            fieldObject.ItemInfoPopup = null;
        }
        #endregion // IButton
    }
}
