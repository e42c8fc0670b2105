/*
 * Holds the view references for a sold-out notice: item display, sale price, trade commission and
 * final price texts, plus confirm and cancel buttons.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class AuctionSoldOutPopup : IControl
    {
        public CUISprite ItemGrade;
        public CUISprite ItemIcon;
        public CUIText ItemIconName;
        public CUIText ItemStackCount;
        public CUIText SellPrice;
        public CUIText TradeCommision;
        public CUIText FinalPrice;
        public CUIButton ConfirmButton;
        public CUIButton CancelButton;
        public CUIItemIcon Label;

        /// <summary>
        /// Cancel is pushed onto StackBackButton.
        /// </summary>
        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }
    }
}
