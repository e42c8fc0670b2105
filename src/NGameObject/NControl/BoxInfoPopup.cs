namespace NGameObject.NControl
{
    /// <summary>
    /// Box info popup: the info popup of the box and the choice popup that picks what a choice
    /// box gives.
    /// </summary>
    public class BoxInfoPopup : IControl
    {
        public NBoxInfoPopup.InfoPopup InfoPopup;
        public NBoxInfoPopup.ChoicePopup ChoicePopup;
        public NBoxInfoPopup.ConfirmPopup ConfirmPopup;
        public NBoxInfoPopup.FailPopup FailPopup;
        public NBoxInfoPopup.ChoiceConfirmPopup ChoiceConfirmPopup;

        public override void SetBackButton()
        {
            StackBackButton.Push(InfoPopup.BtnClose);
        }
    }
}
