/*
 * A popup with confirm and cancel buttons; SetBackButton pushes the cancel button onto
 * StackBackButton.
 */
using UIBase.NObject.NList;
using UIBase.NComponent;

namespace NGameObject.NControl.NStarforceToadHammer
{
    public class ToadHammerConfirmPopup : IControl
    {
        public CUIButton ButtonConfirm;
        
        public CUIButton ButtonCancel;

        public override void SetBackButton()
        {
            StackBackButton.Push(ButtonCancel);
        }
    }
}
