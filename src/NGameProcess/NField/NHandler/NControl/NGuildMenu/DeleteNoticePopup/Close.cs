/*
 * Dismisses the notice delete confirmation popup. It unloads the popup and clears Field's
 * reference to it, and sends no request.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.DeleteNoticePopup
{
    public class Close : NBase.NObject.IHandler
    {
        public Close()
        {
        }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.DeleteNoticePopup>.Unload(field.DeleteNoticePopup);
            field.DeleteNoticePopup = null;
        }
    }
}
