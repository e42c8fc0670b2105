/*
 * Release handler that closes the lobby popup first and then opens the crystal charge window.
 */
using NBase.NObject;
using NBase.NProcess;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterSelect{
    public class BuyCash : IHandler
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
            NGameProcess.NLobby.NFunction.LobbyPopup.Close();
            NGameProcess.NStatic.NFunction.CristalCharge.Open();
        }
    }
}
