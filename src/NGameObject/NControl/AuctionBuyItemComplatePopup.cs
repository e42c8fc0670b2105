/*
 * Holds the serialized view references for a purchase-complete popup and registers its only button
 * for back-button handling.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class AuctionBuyItemComplatePopup : IControl
    {
        public CUISprite ItemIcon;
        public CUISprite ItemGrade;
        public CUIText ItemName;
        public CUIText ItemStackCount;
        public NAuction.NCommon.StarforceUpgrade StarforceUpgrade;
        public CUIButton SubmitButton;
        public CUIItemIcon Label;

        /// <summary>
        /// The submit button is pushed here, since this popup has no cancel button.
        /// </summary>
        public override void SetBackButton()
        {
            StackBackButton.Push(SubmitButton);
        }
    }
}
