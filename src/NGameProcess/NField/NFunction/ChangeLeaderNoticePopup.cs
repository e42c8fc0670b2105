/*
 * Opens a notice popup about changing the leader for a given character number, loading it through
 * the UI loader and wiring its OK and cancel buttons when loading finishes.
 */
using System;

namespace NGameProcess.NField.NFunction
{
    public class ChangeLeaderNoticePopup
    {
        public ChangeLeaderNoticePopup()
        {
        }

        /// <summary>
        /// Does nothing if the popup is already open, so a second call keeps the first charNo.
        /// CharNo is set on the stored object after Load returns, not in the load callback.
        /// </summary>
        public static void OpenChangeLeaderNoticePopup(UInt64 charNo)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.ChangeLeaderNoticePopup)
            {
                return;
            }

            field.ChangeLeaderNoticePopup = global::NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ChangeLeaderNoticePopup>.Load(
                ChangeLeaderNoticePopup.LoadCompleteChangeLeaderNoticePopup);

            NGameObject.NObject.Static.Instance.Field.ChangeLeaderNoticePopup.CharNo = charNo;
        }

        /// <summary>
        /// Asserts that it received the object Open stored, then sets both button handlers before
        /// enabling the control.
        /// </summary>
        private static void LoadCompleteChangeLeaderNoticePopup(global::NGameObject.NObject.NField.NControl.ChangeLeaderNoticePopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            Swift.Infra.Trace.Assert(objectControl == field.ChangeLeaderNoticePopup);
            NGameObject.NObject.Static.Instance.Field.ChangeLeaderNoticePopup.Control.OkButton.Handler = new NHandler.NControl.NChangeLeaderNoticePopup.Ok();
            NGameObject.NObject.Static.Instance.Field.ChangeLeaderNoticePopup.Control.CancelButton.Handler = new NHandler.NControl.NChangeLeaderNoticePopup.Cancel();
            NGameObject.NObject.Static.Instance.Field.ChangeLeaderNoticePopup.Control.Enable();
        }
    }
}
