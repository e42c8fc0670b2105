using UIBase.NComponent;

namespace NGameObject.NControl.NGuildMenu
{
    /// <summary>
    /// Asks before a guild notice is deleted.
    /// </summary>
    public class DeleteNoticePopup : IControl
    {
        public CUIButton OkButton;
        public CUIButton CloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
