using NBase.NObject;
using NBase.NProcess;
using NGameProcess.NLobby.NFunction;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NCharacterSelect
{
    /// <summary>
    /// Opens the blessing information popup.
    /// </summary>
    public class ShowBlessingInfo : IHandler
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
            NGameProcess.NLobby.NFunction.Blessing.Open();
            return;
        }
    }
}
