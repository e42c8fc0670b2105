/*
 * Holds an item selection popup with a list, an empty-list text and a close button registered for
 * back navigation.
 */
using NGameObject.NControl;
using UIBase.NComponent;
using UIBase.NComponent.NList;

namespace NGameObject.NControl
{
    public class DisassembleItemSelect : IControl
    {
        public CUIButton CloseButton;

        public CUIListNew List;

        public CUIText DescEmpty;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CloseButton);
        }
    }
}
