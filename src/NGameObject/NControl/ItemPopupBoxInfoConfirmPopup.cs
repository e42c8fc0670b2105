/*
 * Holds a description text plus cancel and confirm buttons; SetBackButton pushes BtnCancel onto
 * StackBackButton.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class ItemPopupBoxInfoConfirmPopup : IControl
    {
        public CUIText TextDescription;
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnCancel);
        }
    }
}
