/*
 * Feed popup showing the pet icon, a level-up effect, the level and experience before and after,
 * and the feed item's icon and count. SlotIndex and ItemFlyweight are settable properties for the
 * pet slot and item. SetBackButton pushes CancelButton onto StackBackButton.
 */
using NBase.NObject.NFlyweight;
using NBase.NProcess.NPerform;
using UIBase.NComponent;

using UnityEngine;


namespace NGameObject.NControl
{
    public class PetFeedPopup : IControl
    {
        public CUISprite PetIcon;
        public CUISpriteAnim LevelUpEffect;
        public CUIText PrevLevel;
        public CUIText NextLevel;
        public CUIText PrevExp;
        public CUIText NextExp;

        public CUISprite FeedIcon;
        public CUIText FeedCount;

        public CUIButton OkButton;
        public CUIButton CancelButton;

        public byte SlotIndex { get; set; }
        public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight ItemFlyweight { get; set; }

        public override void SetBackButton()
        {
            StackBackButton.Push(this.CancelButton);
        }
    }
}
