/*
 * Shows an item icon, a level-up effect, option types and values before and after an upgrade, the
 * cost icon and value, and OK and cancel buttons; SetBackButton pushes CancelButton onto
 * StackBackButton.
 */
using NBase.NObject.NFlyweight;
using NBase.NProcess.NPerform;
using UIBase.NComponent;


namespace NGameObject.NControl
{
    public class PetUpgradeEquipPopup : IControl
    {
        public CUISprite ItemIcon;
        public CUISpriteAnim LevelUpEffect;
        public CUIText PrevOptionType;
        public CUIText NextOptionType;
        public CUIText PrevOptionValue;
        public CUIText NextOptionValue;

        public CUISprite CostIcon;
        public CUIText CostValue;

        public CUIButton OkButton;
        public CUIButton CancelButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CancelButton);
        }
    }
}
