/*
 * Release handler on the character select screen that records which slot was pressed and then
 * opens the buy-slot popup.
 */
using NBase.NObject;
using NBase.NProcess;
using NGameObject.NControl.NCharacterSelect;
using NGameObject.NObject.NLobby.NControl;
using NGameProcess.NLobby.NFunction;
using NGameProcess.NStatic.NFunction;
using NGameProcess.NLobby.NFunction.NUI;
using UIBase.NComponent;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterSelect{
    // 슬롯 구매하기

    public class BuySlot : IHandler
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
            var lobby = NGameObject.NObject.Static.Instance.Lobby.CharacterSelect;
            var item = UIBase.NComponent.Static.Instance.Temp.Key as CharacterSlotItem;
            // When Temp.Key holds a CharacterSlotItem, its SlotOffset is stored on
            // CharacterSelect. Otherwise the offset stored earlier is kept, and the popup opens
            // either way.
            if (null != item)
            {
                lobby.SlotOffset = item.SlotOffset;
            }

            NGameProcess.NLobby.NFunction.LobbyPopup.OpenBuySlotPopup();
            return;
        }
    }
}
