/*
 * Holds cancel and confirm buttons and an item list; SetBackButton pushes BtnCancel onto
 * StackBackButton.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class ItemPopupBoxInfoChoiceConfirmPopup : IControl
    {
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;
        public CUIListNew ItemList;

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnCancel);
        }
    }
}
