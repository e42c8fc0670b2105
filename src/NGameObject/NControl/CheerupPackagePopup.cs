/*
 * Holds a package purchase popup's portrait, description and product sprites, plus close, buy and
 * regulation buttons. CloseButton is registered for back navigation.
 */
using NGameObject.NControl;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class CheerupPackagePopup : IControl
    {
        public CUISprite Portrait;

        public CUISprite Description;

        public CUISprite Product;

        public CUIButton CloseButton;

        public CUIButton BuyButton;

        public CUIButton RegulationButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CloseButton);
        }
    }
}
