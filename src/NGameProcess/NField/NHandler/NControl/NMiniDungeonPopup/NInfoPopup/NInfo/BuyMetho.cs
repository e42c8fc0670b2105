/*
 * Release handler that buys nothing. It looks up the message type with code "Manage" and shows a
 * fixed system notice with that type.
 */
using UnityEngine;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NUI;
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMiniDungeonPopup.NInfoPopup.NInfo
{
    public class BuyMetho : IHandler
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
            global::ClientLogic.Table.NFlyweight.NMessage.MessageType.Flyweight msgType = global::ClientLogic.Table.NFlyweight.NMessage.MessageType.Static.Instance.Container.SearchCode("Manage");
            // The notice text is a literal string, not a language-table key.
            SystemMessage.Notify("준비중입니다.", msgType);
        }
    }
}
