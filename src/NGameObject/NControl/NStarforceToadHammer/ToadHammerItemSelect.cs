/*
 * Holds a close button, a list and an empty-state text; SetBackButton pushes the close button onto
 * StackBackButton.
 */
using UIBase.NComponent;

namespace NGameObject.NControl.NStarforceToadHammer
{
    public class ToadHammerItemSelect : IControl
    {
        public CUIButton CloseButton;

        public CUIListNew List;
        public CUIText DescEmpty;
        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
