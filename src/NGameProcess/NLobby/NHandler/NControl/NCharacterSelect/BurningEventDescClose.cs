/*
 * Button handler that ignores press, long-press and hover, and on release calls
 * BurningEventPopup.Close.
 */
using NBase.NObject;
using NBase.NProcess;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterSelect{
    public class BurningEventDescClose : IHandler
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
        }
    }
}
