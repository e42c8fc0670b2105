/*
 * Same shape as the equip-confirm popup: ConfirmButton and CancelButton, with SetBackButton
 * pushing only CancelButton onto StackBackButton and no other logic.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class ItemPopupPetEquipReplacePopup : IControl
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
