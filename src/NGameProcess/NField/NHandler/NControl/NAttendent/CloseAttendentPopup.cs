/*
 * Close handler for the attendance popup. Releasing it calls the static attendance popup Close;
 * the press, long-press and hover callbacks take no action.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using UnityEngine;
using Debug = Swift.Infra.Trace;

namespace NGameProcess.NField.NHandler.NControl.NAttendent
{
    public class CloseAttendentPopup : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.AttendentPopup.Close();
        }
    }
}
