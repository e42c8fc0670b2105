/*
 * Attendance popup whose confirm button is pushed onto StackBackButton without a null check.
 */
namespace NGameObject.NControl
{
    using UIBase.NComponent;

    public class AttendentPopup : IControl
    {
        public CUIButton BtnConfirm;
        public NAttendent.AttendentDay[] Days;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.BtnConfirm);
        }
    }
}
