/*
 * Shows a notice popup with close and accept buttons. Back input is bound to Accept, not Close.
 */
using UIBase.NComponent;

using NGameProcess.NField.NFunction;

using NGameObject.NControl;

namespace NGameObject.NControl
{
    public class RankingNoticePopup : IControl
    {
        public CUIButton Close;
        public CUIButton Accept;

        public override void SetBackButton()
        {
            StackBackButton.Push(this.Accept);
        }
    }
}
