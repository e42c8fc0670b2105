/*
 * Attendance tab row; Type records which Attendance kind the tab stands for, and two texts give
 * its inactive and active looks.
 */
using UnityEngine;

namespace NGameObject.NControl.NCombinedDuty.NEvent.NAttendance
{
    public class TabListItem : UIBase.NObject.NList.UIListItem
    {
        public Attendance.EType Type { get; set; }
        public UIBase.NComponent.CUIButton Button;
        public UIBase.NComponent.CUIText BasicText;
        public UIBase.NComponent.CUIText ActiveText;
    }
}
