/*
 * Holds a package popup's background, close and resolution buttons, and arrays of buy buttons and
 * price texts; SetBackButton pushes CloseButton onto StackBackButton.
 */
using UnityEngine;

namespace NGameObject.NControl
{
	public class NewProductPackagePopup : IControl 
	{
		public UIBase.NComponent.CUISprite Background;
        public UIBase.NComponent.CUIButton CloseButton;
        public UIBase.NComponent.CUIButton ResolutionButton;
        public UIBase.NComponent.CUIButton[] BuyButton;
        public UIBase.NComponent.CUIText[] Price;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CloseButton);
        }
	}
}
