/*
 * Holds the view references for an auction registration popup.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class AuctionRegistPopup : IControl
    {
        public CUIButton SubmitButton;
        public CUISprite ItemIcon;
        public CUISprite ItemGrade;
        public CUIText ItemName;
        public CUIText ItemStackCount;
        public NAuction.NCommon.StarforceUpgrade Starforce;
        public CUIItemIcon Label;

        /// <summary>
        /// Unlike the other auction popups here, this pushes the popup itself onto StackControl
        /// rather than a button onto StackBackButton.
        /// </summary>
        public override void SetBackButton()
        {
            StackControl.Push(this);
        }
    }
}
