/*
 * Holds the view references for a trade-cancel confirmation popup, including a commission text and
 * a starforce display alongside the item fields.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class AuctionTradeCancelPopup : IControl
    {
        public CUISprite ItemIcon;
        public CUISprite ItemGrade;
        public CUIText ItemName;
        public CUIText ItemStackCount;
        public CUIText Commision;
        public CUIButton SubmitButton;
        public CUIButton CancelButton;
        public NAuction.NCommon.StarforceUpgrade Starforce;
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
