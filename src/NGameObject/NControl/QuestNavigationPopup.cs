/*
 * Quest navigation popup with a title label and a single ConfirmButton, which SetBackButton pushes
 * onto StackBackButton.
 */
namespace NGameObject.NControl
{
    using UIBase;
    using UIBase.NComponent;
    using NGameObject.NObject.NField;
    using NGameProcess.NField.NFunction;

    public class QuestNavigationPopup : IControl
    {
        public CUIButton ConfirmButton;

        public CUIText TitleText;

        public override void SetBackButton()
        {
            StackBackButton.Push(ConfirmButton);
        }
    }
}
