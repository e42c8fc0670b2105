/*
 * Holds the nickname entry popup's confirm, cancel, input and notify buttons and the text showing
 * the entered nickname.
 */
using UnityEngine;
using NGameObject.NControl;
using UIBase.NComponent;

namespace NGameObject.NControl.NNicknameChangePopupField
{
    public class NicknameChangePopup : MonoBehaviour
    {
        public CUIButton ConfirmButton;
        public CUIButton CancelButton;
        public CUIButton InputButton;
        public CUIText NickNameText;
        public CUIButton NotifyButton;
    }
}
