using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Blessing info list with a close button.
    /// </summary>
    public class BlessingInfo : IControl
    {
        public CUIButton CloseButton;
        public CUIListNew List;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
