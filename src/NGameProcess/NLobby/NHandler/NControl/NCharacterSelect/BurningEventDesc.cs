/*
 * Release handler that opens the burning-event popup with true as its argument, where
 * NickNameConfirm passes false.
 */
using NBase.NObject;
using NBase.NProcess;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterSelect{
    public class BurningEventDesc : IHandler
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
            NGameProcess.NLobby.NFunction.BurningEventPopup.Open(true);
        }
    }
}
