/*
 * Attendance popup with a title, description, receive period and per-day slots. SetBackButton
 * pushes CloseButton onto StackBackButton only when it is assigned.
 */
namespace NGameObject.NControl
{
    using UIBase.NComponent;

    public class AttendanceComebackUserPopup : IControl
    {
        public CUIButton CloseButton;
        public CUIText Description;
        public NAttendanceComebackUserPopup.AttendanceDay[] Days;
        public CUIText ReceivePeriod;
        public CUIText Title;

        public override void SetBackButton()
        {
            if (null != this.CloseButton)
            {
                StackBackButton.Push(this.CloseButton);
            }
        }
    }
}
