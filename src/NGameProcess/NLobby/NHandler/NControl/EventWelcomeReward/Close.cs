/*
 * Button handler that ignores press, long-press and hover, and on release calls the lobby
 * EventWelcomeReward.Close function.
 */
using NBase.NObject;
using NBase.NProcess;
 using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.EventWelcomeReward
{
    public class Close : IHandler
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
            NGameProcess.NLobby.NFunction.EventWelcomeReward.Close();
            return;
        }
    }
}
