/*
 * Holds UI references for confirming a jewel transform: three material groups, each a sprite with
 * item and option labels, and three buttons. Unlike the combine confirmation, the X button, not
 * cancel, is pushed as the back button. The tutorial hook and Update are empty.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
	public class JewelTransformConfirmPopup : IControl
	{
		public CUIButton JewelTransformConfirmButton;
		public CUIButton JewelTransformCancelButton;
		public CUIButton JewelTransformXButton;

		/// <summary>
		/// Three material groups and no result group, unlike the combine confirmation.
		/// </summary>
		public CUISprite JewelTransformConfirmMaterial1Sprite;
		public CUIText JewelTransformConfirmMaterial1ItemLabel;
		public CUIText JewelTransformConfirmMaterial1OptionLabel;

		public CUISprite JewelTransformConfirmMaterial2Sprite;
		public CUIText JewelTransformConfirmMaterial2ItemLabel;
		public CUIText JewelTransformConfirmMaterial2OptionLabel;

		public CUISprite JewelTransformConfirmMaterial3Sprite;
		public CUIText JewelTransformConfirmMaterial3ItemLabel;
		public CUIText JewelTransformConfirmMaterial3OptionLabel;

		public CUIText Metho;

		public override void SetBackButton()
		{
			StackBackButton.Push(JewelTransformXButton);
		}

		public override void SetTutorial()
		{

		}

		public void Update()
		{
		}
	}
}
