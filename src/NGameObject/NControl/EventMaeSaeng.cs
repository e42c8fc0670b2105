using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    /// <summary>
    /// MaeSaeng event boxes with a close button.
    /// </summary>
    public class EventMaeSaeng : IControl
    {
        public CUIButton CloseButton;
        // The view listing the rewards of the boxes, and the popup showing what a box gave.
        public GameObject DetailRewardView;
        public GameObject ResultPopup;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
