using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Notice that the auction house is under overhaul; one confirm button.
    /// </summary>
    public class AuctionOverhaulPopup : IControl
    {
        public CUIButton BtnConfirm;

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnConfirm);
        }
    }
}
