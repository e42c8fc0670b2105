using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Auto play popup: submit starts auto play, close leaves it.
    /// </summary>
    public class AutoPlayPopup : IControl
    {
        public CUIButton SubmitButton;
        public CUIButton CloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
