/*
 * Holds ConfirmButton and CancelButton as its only fields, and SetBackButton pushes only
 * CancelButton onto StackBackButton; the class does nothing else.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class ItemPopupPetEquipConfirmPopup : IControl
    {
        public CUIButton ConfirmButton;
        public CUIButton CancelButton;

        // --------------------------------------------------------------------
        // Custom Func
        // --------------------------------------------------------------------

        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }
    }
}
