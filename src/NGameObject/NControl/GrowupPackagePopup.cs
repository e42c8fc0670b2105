/*
 * Package purchase popup with a background image, arrays of product images, buy buttons, price
 * labels and remaining-time labels, and a close button registered for back.
 */
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class GrowupPackagePopup : IControl
    {
        public CUITexture BackgroundImage;

        public CUITexture[] ProductImages;

        public CUIButton[] BuyButtons;

        public CUIText[] PriceText;

        public CUIButton CloseButton;
        public CUIButton RegulationButton;

		public CUIText[] RemainTimeText;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
