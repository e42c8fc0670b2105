/*
 * Holds the single submit button of a slot-purchase result popup and pushes it onto
 * StackBackButton.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class AuctionBuyRegistSlotComplatePopup : IControl
    {
        public CUIButton SubmitButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(SubmitButton);
        }
    }
}
