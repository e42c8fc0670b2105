/*
 * Turns on the popup's close button for every popup type, assigns a close handler built from the
 * item info and pushes the button onto StackBackButton.
 */
using static NGameObject.NControl.NItemPopup.Types;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
    public class Close : IDraw
    {

        public bool Setting(PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, bool enable)
        {
            // popupType is not read, so the result is always true and Draw never returns early.
            popup.ButtonSet.BtnClose.gameObject.SetActive(enable);

            return true;
        }

        public void Draw(PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, NGameObject.NControl.NItemPopup.NData.Info info)
        {
            bool check = Setting(popupType, popup, true);

            if (!check)
            {
                return;
            }

            // The handler goes on BtnClose itself, not on a nested Button as with the auction
            // buttons.
            popup.ButtonSet.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.BtnClose(info);

            NGameObject.NControl.StackBackButton.Push(popup.ButtonSet.BtnClose);
        }

    }
}
