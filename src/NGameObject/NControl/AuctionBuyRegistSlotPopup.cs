/*
 * Holds the buttons and two crystal-amount texts of a slot-purchase confirmation popup.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class AuctionBuyRegistSlotPopup : IControl
    {
        public CUIButton SubmitButton;
        public CUIButton CancelButton;
        public CUIText Cristal1;
        public CUIText Cristal2;

        /// <summary>
        /// Pushes Cancel rather than Submit onto StackBackButton.
        /// </summary>
        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }
    }
}
