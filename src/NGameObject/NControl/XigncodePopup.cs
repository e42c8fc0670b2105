/*
 * Popup with confirm and support buttons and a description; back maps to ConfirmButton.
 */
using UnityEngine;

using UIBase.NComponent;

namespace NGameObject.NControl {
    public class XigncodePopup : IControl {
        public CUIButton ConfirmButton;
        public CUIButton SupportButton;

        public CUIText Desc;

        public override void SetBackButton() {
            StackBackButton.Push(ConfirmButton);
        }
    }
}
