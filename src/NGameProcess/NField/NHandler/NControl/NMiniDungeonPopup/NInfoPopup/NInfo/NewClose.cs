/*
 * Release handler for the info popup's close button. All closing work is delegated to
 * MiniDungeon.OnNewMiniDungeonPopupClose, and the press, long-press and hover callbacks are empty.
 */
using UnityEngine;
using ClientLogic.Table;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NBase.NObject;
using NGameProcess.NField.NFunction.NMiniDungeon;
using MiniDungeon = NGameProcess.NField.NFunction.NMiniDungeon.MiniDungeon;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NInfo
{
    public class NewClose : IHandler
    {
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            MiniDungeon.OnNewMiniDungeonPopupClose();
        }
    }
}
