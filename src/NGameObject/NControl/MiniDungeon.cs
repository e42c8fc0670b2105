/*
 * Control that holds the in-dungeon UI parts: the info panel, the revive popup and the result
 * popup.
 */
using UnityEngine;

using NBase;
using UIBase.NComponent;
using NGameProcess.NField.NFunction.NMiniDungeon;
using Logic.NTable.NFlyweight.NMiniDungeon;
using NGameObject.NControl.NMiniDungeon;
using Logic.NPerform.NGame.NMiniDungeon;

namespace NGameObject.NControl
{
    public class MiniDungeon : IControl
    {
        public NGameObject.NControl.NMiniDungeon.Info Info;
        public NGameObject.NControl.NMiniDungeon.RevivePopup RevivePopup;
        public NGameObject.NControl.NMiniDungeon.ResultPopup ResultPopup;

        /// <summary>
        /// Pushes nothing onto the back-button stack, so this control adds no back target.
        /// </summary>
        public override void SetBackButton()
        {
        }
    }
}
