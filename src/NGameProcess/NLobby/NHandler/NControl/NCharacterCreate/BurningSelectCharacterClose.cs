/*
 * Button handler that ignores press, long-press and hover, and on release calls
 * BurningEventPopup.Close without sending anything.
 */
using NBase.NObject;
using NBase.NProcess;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterCreate{
    public class BurningSelectCharacterClose : IHandler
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
            NGameProcess.NLobby.NFunction.BurningEventPopup.Close();
            return;
        }
    }
}
