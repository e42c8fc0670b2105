/*
 * Monthly attendance popup with two titles and day slots. CloseButton is pushed onto
 * StackBackButton only when assigned.
 */
namespace NGameObject.NControl
{
    using UIBase.NComponent;

    public class AttendentnMonthPopup : IControl
    {
        public CUIButton CloseButton;
        public NAttendentNormalPopup.AttendentDay[] Days;
        public CUIText Title;
        public CUITextDouble Title02;

        public override void SetBackButton()
        {
            if (null != this.CloseButton)
            {
                StackBackButton.Push(this.CloseButton);
            }
        }
    }
}
