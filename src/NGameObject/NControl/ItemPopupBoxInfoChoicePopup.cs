/*
 * Holds a description text, close and use buttons and an item list; SetBackButton pushes BtnClose
 * onto StackBackButton.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class ItemPopupBoxInfoChoicePopup : IControl
    {
        public CUIText TextDescription;
        public CUIButton BtnClose;
        public CUIButton BtnUse;
        public CUIListNew ItemList;

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnClose);
        }
    }
}
