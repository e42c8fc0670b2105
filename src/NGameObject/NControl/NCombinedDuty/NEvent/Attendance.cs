/*
 * Attendance event panel that holds its list and one pop-up per attendance kind.
 */
using UnityEngine;

namespace NGameObject.NControl.NCombinedDuty.NEvent
{
    public class Attendance : MonoBehaviour
    {
        /// <summary>
        /// Attendance kinds; TabListItem stores one of these for each tab.
        /// </summary>
        public enum EType
        {
            Normal, Month, CombackUser, Semester, WelcomeReward
        }

        public UIBase.NComponent.CUIListNew List;
        public AttendanceWelcomeRewardPopup WelcomeRewardPopup;
        public AttendanceComebackUserPopup ComebackUserPopup;
        public AttendanceNewSemesterPopup SemesterPopup;
        public AttendentnMonthPopup MonthPopup;
        public AttendentnNewPopup Popup;
        public GameObject NewMonthPopup;
    }
}
