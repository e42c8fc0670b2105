/*
 * Two list row types with identical fields: level and reward texts, a reward button and a
 * completed-reward button. Neither adds behaviour to UIListItem.
 */
using UIBase;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NLevelRewardNewPopup
{
    public class LevelRewardNewCrystalListItem : UIListItem
    {
        public CUIText LevelText;
        public CUIText RewardText;
        public CUIButton BtnReward;
        public CUIButton BtnRewardComplete;
    }

    public class LevelRewardNewItemListItem : UIListItem
    {
        public CUIText LevelText;
        public CUIText RewardText;
        public CUIButton BtnReward;
        public CUIButton BtnRewardComplete;
    }
}
