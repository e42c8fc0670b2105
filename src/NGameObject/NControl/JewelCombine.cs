/*
 * Holds UI references for the jewel combine screen. A base slot and two material slots each have a
 * button, item sprite, item label, option label, X object and empty-slot sprite object. A result
 * area adds a rate label and a combine button. The back-button hook, tutorial hook and Update are
 * empty, and the fields are public for other code to fill and read.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
	public class JewelCombine : IControl
	{
		public CUIButton JewelSlotBaseButton;
		public CUISprite JewelSlotBaseButtonItemSprite;
		public CUIText JewelSlotBaseButtonItemLabel;
		public CUIText JewelSlotBaseButtonOptionLabel;
		public GameObject JewelSlotBaseXObject;
		public GameObject JewelSlotBaseNoneItemSpriteObject;

		/// <summary>
		/// Both material groups mirror the base slot's six fields.
		/// </summary>
		public CUIButton JewelSlotMaterial1Button;
		public CUISprite JewelSlotMaterial1ButtonItemSprite;
		public CUIText JewelSlotMaterial1ButtonItemLabel;
		public CUIText JewelSlotMaterial1ButtonOptionLabel;
		public GameObject JewelSlotMaterial1XObject;
		public GameObject JewelSlotMaterial1NoneItemSpriteObject;

		public CUIButton JewelSlotMaterial2Button;
		public CUISprite JewelSlotMaterial2ButtonItemSprite;
		public CUIText JewelSlotMaterial2ButtonItemLabel;
		public CUIText JewelSlotMaterial2ButtonOptionLabel;
		public GameObject JewelSlotMaterial2XObject;
		public GameObject JewelSlotMaterial2NoneItemSpriteObject;


		/// <summary>
		/// The result group has no X object or button of its own but adds a rate label.
		/// </summary>
		public CUISprite JewelCombineResultItemSprite;
		public CUIText JewelCombineResultItemLabel;
		public CUIText JewelCombineResultOptionLabel;
		public GameObject JewelCombineResultNoneItemSpriteObject;
		public CUIText JewelCombineResultRateLabel;
		public CUIButton JewelCombineButton;

		public CUIText Metho;

		public override void SetBackButton()
		{

		}

		public override void SetTutorial()
		{

		}

		public void Update()
		{
		}
	}
}
