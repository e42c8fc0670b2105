/*
 * Groups the mini dungeon's info view and its revive and result popups; SetBackButton is empty, so
 * nothing is pushed onto StackBackButton.
 */
using UnityEngine;

using ClientLogic.Table.NFlyweight.NItem;

using NBase.NObject;
using NBase.NObject.NFlyweight;
using NBase.NProcess.NPerform;


using NGameObject.NControl.NMiniDungeon;

using Swift.Infra;

namespace NGameObject.NControl
{
    public class NewMiniDungeon : IControl
    {
        public NewInfo Info;
        public NewRevivePopup RevivePopup;
        public NewResultPopup ResultPopup;
        
        public override void SetBackButton()
        {
        }
    }
}
