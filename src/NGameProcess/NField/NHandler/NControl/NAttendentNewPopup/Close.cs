/*
 * Close handler for the new attendance popup. Releasing it calls the static new-attendance Close;
 * the press, long-press and hover callbacks do nothing.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using UnityEngine;
using Debug = Swift.Infra.Trace;

namespace NGameProcess.NField.NHandler.NControl.NAttendentNewPopup
{
    public class Close : NBase.NObject.IHandler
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
            NGameProcess.NField.NFunction.AttendentNew.Close();
        }
    }
}
