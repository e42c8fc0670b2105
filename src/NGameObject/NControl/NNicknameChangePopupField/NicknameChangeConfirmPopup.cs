/*
 * Popup that asks the player to confirm a nickname change by showing the old and new nicknames.
 * Unlike the complete and fail popups, it registers CancelButton rather than ConfirmButton as the
 * back-button target.
 */
using UnityEngine;
using UIBase.NComponent;
using Logic.NFeature.NProperty;
using Logic.NTable.NFlyweight;
using NGameObject.NControl.NNicknameChangePopupField;

namespace NGameObject.NControl.NNicknameChangePopupField
{
    public class NicknameChangeConfirmPopup : IControl
    {
        public CUIButton ConfirmButton;
        public CUIButton CancelButton;
        public CUIText OldNickname;
        public CUIText NewNickname;

        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }
    }
}
