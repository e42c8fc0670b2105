/*
 * Popup for a failed nickname change, with a confirm button and the changeable-date text.
 * SetBackButton registers ConfirmButton through StackBackButton.Push as the back-button target.
 */
using UnityEngine;
using UIBase.NComponent;
using NGameProcess.NField;
using NGameObject.NControl;
using NGameObject.NControl.NNicknameChangePopupField;

namespace NGameObject.NControl.NNicknameChangePopupField
{
    public class NicknameChangeFailPopup : IControl
    {
        public CUIButton ConfirmButton;
        public CUIText ChangeableDate;

        public override void SetBackButton()
        {
            StackBackButton.Push(ConfirmButton);
        }
    }
}
