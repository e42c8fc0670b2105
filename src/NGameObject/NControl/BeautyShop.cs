using UIBase.NComponent;

namespace NGameObject.NControl
{
    /// <summary>
    /// Beauty shop: the style list, the npc and the player preview, the cost and the buy,
    /// restore and close buttons.
    /// </summary>
    public class BeautyShop : IControl
    {
        public CUITextDouble TitleDouble;
        public CUISprite Background;
        public CUIText NpcName;
        public CUIText NpcTalk;
        public CUIText ItemName;
        public CUIListNew List;
        public CUISprite PCAttachPoint;
        public CUISprite NpcAttachPoint;
        public CUISprite Crystal;
        public CUISprite Coupon;
        public CUIText Cost;
        public CUIButton BuyButton;
        public CUIButton RestoreButton;
        public CUIButton NpcTouchButton;
        public CUIButton CloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
