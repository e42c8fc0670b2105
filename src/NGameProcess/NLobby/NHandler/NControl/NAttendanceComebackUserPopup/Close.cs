using NBase.NObject;
using NBase.NProcess;
using UnityEngine;

namespace NGameProcess.NLobby.NHandler.NControl.NAttendanceComebackUserPopup{
    /// <summary>
    /// Close button handler for the comeback-user attendance popup; it acts only on release.
    /// </summary>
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
            NGameProcess.NLobby.NFunction.AttendanceComebackUserPopup.Close();
            return;
        }
    }
}
