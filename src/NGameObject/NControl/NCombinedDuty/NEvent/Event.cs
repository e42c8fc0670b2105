/*
 * Groups the panels for attendance, festival, serial event and ring into one component.
 */
using UnityEngine;

namespace NGameObject.NControl.NCombinedDuty.NEvent
{
    public class Event : MonoBehaviour
    {
        public Attendance Attendance;
        public Festival Festival;
        public NGameObject.NControl.NDuty.EventSerial EventSerial;
        public Ring Ring;
    }
}
