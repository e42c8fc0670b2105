/*
 * Popup shown when a nickname change completes, with a confirm button and the new nickname text.
 * SetBackButton registers ConfirmButton through StackBackButton.Push as the back-button target.
 */
using UnityEngine;
using UIBase.NComponent;
using NGameProcess;
using NGameObject.NControl.NNicknameChangePopupField;
using NGameProcess.NField;

namespace NGameObject.NControl.NNicknameChangePopupField
{
    public class NicknameChangeCompletePopup : IControl
    {
        public CUIButton ConfirmButton;
        public CUIText NewNickname;

        public override void SetBackButton()
        {
            StackBackButton.Push(ConfirmButton);
        }
    }
}
