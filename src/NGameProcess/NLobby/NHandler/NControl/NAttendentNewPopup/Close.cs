/*
 * Button handler that ignores press, long-press and hover, and on release calls the lobby
 * AttendentNewPopup.Close function.
 */
using NBase.NObject;
using NBase.NProcess;
using UnityEngine;

// 출석부 알아보기 닫는 핸들러
namespace NGameProcess.NLobby.NHandler.NControl.NAttendentNewPopup{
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
            NGameProcess.NLobby.NFunction.AttendentNewPopup.Close();
            return;
        }
    }
}
