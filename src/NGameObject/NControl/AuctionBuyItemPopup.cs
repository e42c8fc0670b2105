/*
 * Holds the view references for an auction purchase confirmation popup, adding a price text and a
 * cancel button to the item display fields.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class AuctionBuyItemPopup : IControl
    {
        public CUISprite ItemIcon;
        public CUISprite ItemGrade;
        public CUIText ItemName;
        public CUIText ItemStackCount;
        public CUIText Money;
        public CUIButton SubmitButton;
        public CUIButton CancelButton;
        public NAuction.NCommon.StarforceUpgrade StarforceUpgrade;
        public CUIItemIcon Label;

        /// <summary>
        /// Cancel, not Submit, is pushed onto StackBackButton.
        /// </summary>
        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }
    }
}
