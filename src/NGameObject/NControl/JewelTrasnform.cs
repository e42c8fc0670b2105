using NBase.NObject.NFlyweight;
using UIBase;
using UIBase.NComponent;
using UIBase.NObject;
using UnityEngine;

namespace NGameObject.NControl
{
    /// <summary>
    /// Holds the controls for the three material slots and the apply button; it has no behaviour of
    /// its own.
    /// </summary>
    public class JewelTrasnform : IControl
	{
        /// <summary>
        /// Each slot has a button, an item sprite and labels, and two objects shown when the slot
        /// is cleared or empty.
        /// </summary>
        public CUIButton JewelSlotMaterial1Button; //보관창1버튼
        public CUISprite JewelSlotMaterial1ButtonItemSprite; //보관창1 스프라이트
        public CUIText JewelSlotMaterial1ButtonItemLabel; //보관창1 아이템 이름 라벨
        public CUIText JewelSlotMaterial1ButtonOptionLabel; //보관창1 아이템 옵션 라벨
        public GameObject JewelSlotMaterial1XObject; //아이템 초기화 스프라이트 + 배경이미지
        public GameObject JewelSlotMaterial1NoneItemSpriteObject; //아이템 초기화 이미지

        public CUIButton JewelSlotMaterial2Button; //보관창2버튼
        public CUISprite JewelSlotMaterial2ButtonItemSprite; //보관창2 스프라이트
        public CUIText JewelSlotMaterial2ButtonItemLabel; //보관창2 아이템 이름 라벨
        public CUIText JewelSlotMaterial2ButtonOptionLabel; //보관창2 아이템 옵션 라벨
        public GameObject JewelSlotMaterial2XObject; //아이템 초기화 스프라이트 + 배경이미지
        public GameObject JewelSlotMaterial2NoneItemSpriteObject; //아이템 초기화 이미지

        public CUIButton JewelSlotMaterial3Button; //보관창3버튼
        public CUISprite JewelSlotMaterial3ButtonItemSprite; //보관창3 스프라이트
        public CUIText JewelSlotMaterial3ButtonItemLabel; //보관창3 아이템 이름 라벨
        public CUIText JewelSlotMaterial3ButtonOptionLabel; //보관창3 아이템 옵션 라벨
        public GameObject JewelSlotMaterial3XObject; //아이템 초기화 스프라이트 + 배경이미지
        public GameObject JewelSlotMaterial3NoneItemSpriteObject; //아이템 초기화 이미지

        /// <summary>
        /// Pressing this applies the transform to the materials placed in the slots.
        /// </summary>
        public CUIButton JewelTransformButton; //적용버튼
        public CUIText Metho; //방법 텍스트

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
