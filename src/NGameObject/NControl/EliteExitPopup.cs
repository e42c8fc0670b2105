/*
 * Scene references for the elite exit confirmation popup; its Cancel button, not Confirm, is
 * pushed onto StackBackButton.
 */
using System;
using NBase.NObject.NFlyweight;
using UIBase.NComponent;
using NGameProcess.NField;
using NGameProcess.NField.NFunction;

using UnityEngine;

namespace NGameObject.NControl
{
    public class EliteExitPopup : IControl
    {
        public CUIButton BtnCancel;
        public CUIButton BtnConfirm;

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnCancel);
        }
    }
}
