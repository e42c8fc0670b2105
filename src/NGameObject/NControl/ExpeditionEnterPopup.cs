using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Asks before entering an expedition.
    /// </summary>
    public class ExpeditionEnterPopup : IControl
    {
        public CUIButton BtnConfirm;
        public CUIButton BtnCancel;

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnCancel);
        }
    }
}
