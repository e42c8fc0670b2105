/*
 * Loads the five attendance tables once, then attaches a MonoBehaviour whose Update sends the five
 * attendance read requests. It sends them whenever the logic entity is running on a channel object
 * it has not seen before. Nothing happens until Run is called.
 */
namespace NGameObject.NAttendance
{
    using Logic;
    using System;
    using Swift.Infra;
    using UnityEngine;

    public class Attendance
    {
        private Component component;
        /// <summary>
        /// Created together with each Attendance instance. The Component is attached to it on the
        /// first Run.
        /// </summary>
        private GameObject gameObject = new GameObject();

        public void Run()
        {
            // The component also works as the run-once flag, so later calls to Run do nothing.
            if (null == this.component)
            {
                try
                {
                    Logic.NTable.NDynamic.Static.Instance.AttendanceDayAfterDayContainer.Load();
                    Logic.NTable.NDynamic.Static.Instance.AttendanceMonthContainer.Load();
                    Logic.NTable.NDynamic.Static.Instance.AttendanceComebackUserContainer.Load();
                    Logic.NTable.NDynamic.Static.Instance.ComebackUserContainer.Load();
                    Logic.NTable.NDynamic.Static.Instance.AttendanceNewSemesterContainer.Load();
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
                this.component = this.gameObject.AddComponent<Component>();
            }
        }

        private class Component : MonoBehaviour
        {
            private IChannel lastChannel;

            private void Update()
            {
                if (Logic.Static.Entity.IsRun && (Logic.Static.Entity.Channel != null))
                {
                    // Channels are compared by reference, so the requests go out once per channel
                    // object and not every frame. When Entity.Channel is replaced by a new object,
                    // all five are sent again.
                    if (object.ReferenceEquals(this.lastChannel, Logic.Static.Entity.Channel) == false)
                    {
                        this.lastChannel = Logic.Static.Entity.Channel;
                        // Each request carries the version of the matching container loaded in
                        // Run.
                        Logic.NPerform.NGame.NOperate.QA_ReadAttendanceDayAfterDay.Send(Logic.NTable.NDynamic.Static.Instance.AttendanceDayAfterDayContainer.Version);
                        Logic.NPerform.NGame.NOperate.QA_ReadAttendanceMonth.Send(Logic.NTable.NDynamic.Static.Instance.AttendanceMonthContainer.Version);
                        Logic.NPerform.NGame.NOperate.QA_ReadAttendanceComebackUser.Send(Logic.NTable.NDynamic.Static.Instance.AttendanceComebackUserContainer.Version);
                        Logic.NPerform.NGame.NOperate.QA_ReadComebackUser.Send(Logic.NTable.NDynamic.Static.Instance.ComebackUserContainer.Version);
                        Logic.NPerform.NGame.NOperate.QA_ReadAttendanceNewSemester.Send(Logic.NTable.NDynamic.Static.Instance.AttendanceNewSemesterContainer.Version);
                    }
                }
            }
        }
    }
}
