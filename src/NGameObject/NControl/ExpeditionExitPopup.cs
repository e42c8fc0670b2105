/*
 * Expedition exit popup showing a message with cancel and confirm buttons, where back acts as
 * cancel.
 */
using Swift;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    public class ExpeditionExitPopup : IControl
    {
        public CUIText TextMessage;
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.BtnCancel);
        }
    }
}
