/*
 * A popup showing two item icons; SetBackButton pushes the confirm button, its only button, onto
 * StackBackButton.
 */
using UIBase.NComponent;

namespace NGameObject.NControl.NStarforceToadHammer
{
    public class ToadHammerResultPopup : IControl
    {
        public CUIButton ButtonConfirm;

        public CUIItemIcon IconFrom;
        public CUIItemIcon IconTo;

        public override void SetBackButton()
        {
            StackBackButton.Push(ButtonConfirm);
        }
    }
}
