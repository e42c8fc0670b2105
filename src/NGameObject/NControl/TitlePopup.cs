/*
 * Title-screen popup holding exit, away-failure and login-wait panels, close, exit and wait-cancel
 * buttons, and texts for a wait count and wait time. SetBackButton registers no button, so closing
 * depends on other code.
 */
using NBase.NProcess;
using NGameObject.NControl.NOption;
using System;
using UnityEngine;

namespace NGameObject.NControl
{
    public class TitlePopup : IControl
    {
        #region UI Interface

        public UIBase.NComponent.CUIButton[] CloseButtonArray;
        public UIBase.NComponent.CUIButton ExitButton;
        public UIBase.NComponent.CUIButton WaitCancelButton;
        public UIBase.NComponent.CUIText WaitCountText;
        public UIBase.NComponent.CUIText WaitTimeText;
        public UnityEngine.GameObject ExitPopup;
        public UnityEngine.GameObject AwayFailPopup;
        public UnityEngine.GameObject LoginWaitPopup;

        #endregion UI Interface

        #region UI Data
        /// <summary>
        /// LastWaitCount and LastWaitTime are plain auto-properties with no logic of their own.
        /// They hold whatever wait values callers store.
        /// </summary>
        public uint LastWaitCount
        {
            get;
            set;
        }

        public DateTime LastWaitTime
        {
            get;
            set;
        }
        #endregion UI Data

        public TitlePopup()
            : base()
        { }

        public override void SetBackButton()
        {
            // close은 수동으로 처리 title에서 대기중인 popup이 있을경 스택이 쌓인 popup인경우
            // close를 처리하면 안된다
        }
    }
}
