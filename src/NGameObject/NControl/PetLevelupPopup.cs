/*
 * Shows a pet's icon, level and option before and after a level-up, with an OK button;
 * SetBackButton pushes the popup itself onto StackControl, not a button.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class PetLevelupPopup : IControl
    {
        public CUISprite PrevIcon;
        public CUISprite NextIcon;
        public CUIText Title;
        public CUIText Level;
        public CUIText PrevLevel;
        public CUIText NextLevel;
        public CUIText PrevOption;
        public CUIText NextOption;
        public CUIButton OkButton;

        public override void SetBackButton()
        {
            StackControl.Push(this);
        }
    }
}
