using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Expedition failed notice; one confirm button.
    /// </summary>
    public class ExpeditionFailPopup : IControl
    {
        public CUIButton BtnConfirm;

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnConfirm);
        }
    }
}
