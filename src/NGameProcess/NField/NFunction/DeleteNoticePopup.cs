/*
 * Opens the guild notice delete confirmation only when none is open, and stores the notice number
 * on the new popup object for the OK handler.
 */
namespace NGameProcess.NField.NFunction
{
    /// <summary>
    /// Asks before a guild notice is deleted; the popup keeps the notice's number for its OK button.
    /// </summary>
    public static class DeleteNoticePopup
    {
        public static void OpenDeleteNoticePopup(long noticeNo)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.DeleteNoticePopup)
                return;

            field.DeleteNoticePopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.DeleteNoticePopup>.Load(LoadComplete);
            // Stored right after Load returns, before LoadComplete wires the OK and close handlers
            // and enables the popup.
            field.DeleteNoticePopup.noticeNo = noticeNo;
        }

        private static void LoadComplete(NGameObject.NObject.NField.NControl.DeleteNoticePopup objectControl)
        {
            var control = objectControl.Control;
            control.OkButton.Handler = new NHandler.NControl.NGuildMenu.DeleteNoticePopup.Ok();
            control.CloseButton.Handler = new NHandler.NControl.NGuildMenu.DeleteNoticePopup.Close();
            control.Enable(true);
        }
    }
}
