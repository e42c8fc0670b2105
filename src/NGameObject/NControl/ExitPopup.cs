
/*
 * Exit confirmation popup with OK, cancel and select buttons, where back acts as cancel.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class ExitPopup : IControl
    {
        public CUIButton OkButton;
        public CUIButton CancelButton;
        public CUIButton SelectButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CancelButton);
        }
    }
}
