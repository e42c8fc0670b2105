using UnityEngine;
using UIBase.NComponent;
using NBase.NProtocol;
using JallaRia.Plugin.UnityService.Networks.NProtocols;
using Logic.NFeature.Service;
using Logic.NTable.NFlyweight.NCommerce;
using Logic.NProtocol.NGame;
using Logic.NFeature.NProperty;
using Logic.NPerform.NGame.NNicknameChange;
using Logic.NTable.NFlyweight;
using Logic.Static;
using Swift.Util;
using Swift.Protocol;
using NGameObject.NControl.NNicknameChangePopupField;
using NGameProcess.NField.NHandler.NControl.NNicknameChangePopupField.NNicknameChangeConfirmPopup;
using Logic.NDepend;

namespace NGameObject.NControl.NNicknameChangePopupField
{
    /// <summary>
    /// Asks the user to confirm the old and new nickname.
    /// </summary>
    public class NicknameChangeConfirmPopup : IControl
    {
        public CUIButton ConfirmButton;
        public CUIButton CancelButton;
        public CUIText OldNickname;
        public CUIText NewNickname;

        /// <summary>
        /// The back key acts as cancel, so backing out never confirms the change.
        /// </summary>
        public override void SetBackButton()
        {
            StackBackButton.Push(CancelButton);
        }
    }
}
