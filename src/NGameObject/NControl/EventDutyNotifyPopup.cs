/*
 * Popup whose back action maps to its close button. Its tutorial setup does nothing.
 */
using Swift;
using UIBase.NComponent;

namespace NGameObject.NControl
{
    public class EventDutyNotifyPopup : IControl
    {
        public CUIButton ButtonClose;
        public override void SetBackButton()
        {
            StackBackButton.Push(this.ButtonClose);
        }

        public override void SetTutorial()
        {
        }
    }
}
