/*
 * Close handler for the monthly attendance popup. Releasing it calls the static monthly attendance
 * Close; the press, long-press and hover callbacks take no action.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using UnityEngine;
using Debug = Swift.Infra.Trace;

namespace NGameProcess.NField.NHandler.NControl.NAttendentnMonthPopup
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
            NGameProcess.NField.NFunction.AttendentMonth.Close();
        }
    }
}
