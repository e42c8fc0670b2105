using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Notice that the auction house cannot be used yet, with the time left.
    /// </summary>
    public class AuctionUnablePopup : IControl
    {
        public CUIText TextTime;
        public CUIButton BtnConfirm;

        public override void SetBackButton()
        {
            StackBackButton.Push(BtnConfirm);
        }
    }
}
