/*
 * Popup showing an ID text. Setting up its back button pushes the close button onto the
 * back-button stack.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NDuty
{
    public class IDPopup : IControl
    {
        public CUIText ID;

        public CUIButton ButtonClose;

        public override void SetBackButton ()
        {
            StackBackButton.Push(this.ButtonClose);
        }
    }
}
