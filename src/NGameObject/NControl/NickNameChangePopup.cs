/*
 * Holds the nickname change popup's confirm, cancel and input buttons, the nickname text and a
 * warning object; SetBackButton pushes CancelButton onto StackBackButton.
 */
using UnityEngine;

namespace NGameObject.NControl
{
    public class NickNameChangePopup : IControl
    {
        public UIBase.NComponent.CUIButton ConfirmButton;
        public UIBase.NComponent.CUIButton CancelButton;
        public UIBase.NComponent.CUIButton InputButton;

        public UIBase.NComponent.CUIText NickNameText;

        public GameObject Warning;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CancelButton);
        }
    }
}
