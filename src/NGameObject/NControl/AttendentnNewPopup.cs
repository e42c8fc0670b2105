/*
 * Popup with day slots. SetBackButton pushes CloseButton onto StackBackButton only when it is
 * assigned.
 */
namespace NGameObject.NControl
{
    using UIBase.NComponent;

    public class AttendentnNewPopup : IControl
    {
        public CUIButton CloseButton;
        public NAttendentnNewPopup.AttendentDay[] Days;

        public override void SetBackButton()
        {
            if (null != this.CloseButton)
            {
                StackBackButton.Push(this.CloseButton);
            }
        }
    }
}
