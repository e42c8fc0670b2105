/*
 * Holds a failure popup with a description text and a confirm button, which is also registered for
 * back navigation.
 */
using NGameObject.NControl;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class DisassembleFailPopup : IControl
    {
        public CUIText Desc;

        public CUIButton Btn_Confirm;

        public override void SetBackButton()
        {
            StackBackButton.Push(Btn_Confirm);
        }
    }
}
