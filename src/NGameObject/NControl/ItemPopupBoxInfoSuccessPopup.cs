/*
 * Holds a single confirm button, so BtnConfirm is both the popup's only button and the one
 * SetBackButton pushes onto StackBackButton.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class ItemPopupBoxInfoSuccessPopup : IControl
    {
        public CUIButton BtnConfirm;

        // --------------------------------------------------------------------
        // Custom Method
        // --------------------------------------------------------------------
        public override void SetBackButton()
        {
            StackBackButton.Push(BtnConfirm);
        }
    }
}
