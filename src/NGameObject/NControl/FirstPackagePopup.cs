/*
 * Holds the first-package popup's widgets, and maps the back button to the close button.
 */
namespace NGameObject.NControl
{
	using UnityEngine;
	using UIBase.NComponent;
	
	public class FirstPackagePopup : IControl
	{
		public CUITexture Background;
		public CUIButton CloseButton;
		public CUIButton BuyButton;
		public CUIButton RegulationButton;
		public CUIText PriceText;
		public CUIText RemainTimeText;
		
		public override void SetBackButton()
		{
			StackBackButton.Push(this.CloseButton);
		}
	}
}
