/*
 * Holds UI references for confirming a jewel combine: three buttons, and a sprite with item and
 * option labels for the base and both materials. The predicted result has the same three plus a
 * colour-edge sprite and a rate label. The cancel button is pushed as the back button; the
 * tutorial hook and Update are empty.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
	public class JewelCombineConfirmPopup : IControl
	{
		public CUIButton JewelCombineConfirmButton;
		public CUIButton JewelCombineCancelButton;
		public CUIButton JewelCombineXButton;

		public CUISprite JewelCombineConfirmBaseSprite;
		public CUIText JewelCombineConfirmBaseItemLabel;
		public CUIText JewelCombineConfirmBaseOptionLabel;

		public CUISprite JewelCombineConfirmMaterial1Sprite;
		public CUIText JewelCombineConfirmMaterial1ItemLabel;
		public CUIText JewelCombineConfirmMaterial1OptionLabel;

		public CUISprite JewelCombineConfirmMaterial2Sprite;
		public CUIText JewelCombineConfirmMaterial2ItemLabel;
		public CUIText JewelCombineConfirmMaterial2OptionLabel;

		public CUISprite JewelCombineConfirmResultSprite;
		public CUIText JewelCombineConfirmResultItemLabel;
		public CUIText JewelCombineConfirmResultOptionLabel;
		/// <summary>
		/// A plain UISprite rather than the CUISprite wrapper used for the other sprites here.
		/// </summary>
		public UISprite JewelCombineResultColorEdgeSprite;
		public CUIText JewelCombineConfirmResultRateLabel;

		public CUIText Metho;

		public override void SetBackButton()
		{
			StackBackButton.Push(JewelCombineCancelButton);
		}

		public override void SetTutorial()
		{

		}

		public void Update()
		{
		}
	}
}
