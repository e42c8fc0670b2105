/*
 * A menu button handler that, on release, opens the combined duty popup on its Duty task with no
 * event type. The early return on a false result is the last statement, so both outcomes end the
 * same way.
 */
using System.Collections.Generic;
using UnityEngine;
using NBase.NProcess;
using NGameObject.NObject.NField.NControl;
using NGameObject.NObject.NField.NControl.NTransactionSet;

using Logic.NFeature;

using Logic.NTable.NFlyweight;



namespace NGameProcess.NField.NHandler.NControl.NMenu
{
    public class Duty : NBase.NObject.IHandler
    {
        public Duty()
        {

        }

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
            if (!NFunction.CombinedDuty.Open(NGameObject.NControl.CombinedDutyPopup.TaskType.Duty, NGameObject.NControl.CombinedDutyPopup.EEventType.None))
            {
                return;
            }
        }
    }
}
