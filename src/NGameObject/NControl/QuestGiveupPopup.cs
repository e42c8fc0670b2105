namespace NGameObject.NControl
{
    using UIBase;
    using UIBase.NComponent;
    using NGameObject.NObject.NField;
    using NGameProcess.NField.NFunction;

    /// <summary>
    /// Quest give-up popup; the back key acts like confirm, since this popup has no cancel button.
    /// </summary>
    public class QuestGiveupPopup : IControl
    {
        public CUIButton ConfirmButton;

        public CUIText TitleText;

        public override void SetBackButton()
        {
            StackBackButton.Push(ConfirmButton);
        }
    }
}
