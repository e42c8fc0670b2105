/*
 * Scene references for the elite dungeon loot popup, a close button and a list; the close button
 * is pushed onto StackBackButton.
 */
using System;
using NBase.NObject.NFlyweight;
using UIBase.NComponent;
using NGameProcess.NField;
using NGameProcess.NField.NFunction;

using UnityEngine;

namespace NGameObject.NControl
{
    public class EliteDungeonBootyPopup : IControl
    {
        public CUIButton BtnClose;
        public CUIListNew BootyList;

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnClose);
        }
    }
}
