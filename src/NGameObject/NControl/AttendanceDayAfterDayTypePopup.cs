/*
 * Popup with day slots of the NAttendentnNewPopup day type. Container holds other popups of this
 * same type and starts empty. CloseButton is pushed onto StackBackButton only when set.
 */
namespace NGameObject.NControl
{
    using System.Collections.Generic;
    using UIBase.NComponent;

    public class AttendanceDayAfterDayTypePopup : IControl
    {
        public CUIButton CloseButton;
        public NAttendentnNewPopup.AttendentDay[] Days;
        public List<AttendanceDayAfterDayTypePopup> Container = new List<AttendanceDayAfterDayTypePopup>();

        public override void SetBackButton()
        {
            if (null != this.CloseButton)
            {
                StackBackButton.Push(this.CloseButton);
            }
        }
    }
}
