using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    /// <summary>
    /// Buy check of the beauty shop: the player before and after, and the price against what is
    /// held before and after buying.
    /// </summary>
    public class BeautyShopBuyPopup : IControl
    {
        public CUIText Title;
        public CUIText Description;
        public CUISprite BeforeAttachPoint;
        public CUISprite AfterAttachPoint;
        public GameObject RandomAfter;
        public CUIText Price;
        public CUIText Before;
        public CUIText After;
        public CUISprite PriceCrystal;
        public CUISprite BeforeCrystal;
        public CUISprite AfterCrystal;
        public CUISprite PriceCoupon;
        public CUISprite BeforeCoupon;
        public CUISprite AfterCoupon;
        public CUIButton BuyButton;
        public CUIButton CloseButton;

        // What is left after buying: the alert colour when it would go below zero.
        public static readonly Color32 COLOR_FONT_ALERT = new Color32(255, 0, 0, 255);
        public static readonly Color32 COLOR_FONT_BASIC = new Color32(255, 255, 255, 255);

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
