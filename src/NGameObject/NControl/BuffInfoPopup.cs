using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Buff info popup: the buff slots, the focused buff's information and the cancel button.
    /// </summary>
    public class BuffInfoPopup : IControl
    {
        public CUIButton BtnClose;
        public CUIButton BtnCancel;
        public NBuffInfoPopup.SlotContainer SlotContainer;
        public NBuffInfoPopup.Information Information;

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnClose);
        }
    }
}
