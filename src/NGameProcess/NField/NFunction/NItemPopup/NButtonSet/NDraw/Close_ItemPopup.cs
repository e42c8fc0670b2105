/*
 * Same flow as Close, but the close button gets a BtnClose_ItemPopup handler built from the item
 * info before being pushed onto StackBackButton.
 */
using static NGameObject.NControl.NItemPopup.Types;

namespace NGameProcess.NField.NFunction.NItemPopup.NButtonSet.NDraw
{
    public class Close_ItemPopup : IDraw
    {

        public bool Setting(PopupType popupType, NGameObject.NControl.NItemPopup.Popup popup, bool enable)
        {
            // popupType is ignored, so every type shows the button and Draw always continues.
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

            popup.ButtonSet.BtnClose.Handler = new NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.BtnClose_ItemPopup(info);

            // Runs on every Draw, since Setting cannot fail here.
            NGameObject.NControl.StackBackButton.Push(popup.ButtonSet.BtnClose);
        }

    }
}
