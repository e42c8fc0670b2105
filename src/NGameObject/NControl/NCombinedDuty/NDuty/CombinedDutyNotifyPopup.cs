/*
 * Notification pop-up whose back-button setup registers only its close button with
 * StackBackButton.
 */
using UnityEngine;

namespace NGameObject.NControl.NCombinedDuty.NDuty
{
    public class CombinedDutyNotifyPopup : IControl
    {
        public UIBase.NComponent.CUIButton CloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
