/*
 * Holds a description text and one confirm button, which SetBackButton pushes onto
 * StackBackButton.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class ItemPopupBoxInfoFailPopup : IControl
    {
        public CUIText TextDescription;
        public CUIButton BtnConfirm;

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnConfirm);
        }
    }
}
