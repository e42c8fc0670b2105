using NGameProcess.NField.NFunction;
using UIBase;
using UIBase.NComponent;
using UIBase.NObject;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NLevelRewardHighPopup
{
    /// <summary>
    /// List entry for one level-reward goal; TableIndex is the key that SerachCrystalItem matches
    /// on.
    /// </summary>
    public class LevelRewardHighItem : UIListItem
    {
        public CUIText TextLevelGoal;
        public CUISprite LevelIcon;
        public CUIText TextLevelReward;
        public CUIButton BtnReward;

        /// describe: 보상을 받지 못한 상태에서, 버튼의 기본값
        public string BtnBasicDefault = "receive-button-02";

        /// describe: 보상을 받을 수 있는 상태에서, 버튼의 기본값
        public string BtnBasicSuccess = "button-01";

        public int TableIndex
        {
            get;
            set;
        }

        /// describe: 테이블에 저장된 보상여부를 보관
        public bool IsRewardGoal
        {
            get;
            set;
        }

        /// describe: 레벨에 대한 이미지 세팅
        public void SetItem(int levelGoal, string spriteName, int levelReward)
        {
            TextLevelGoal.SetText(string.Format("Lv.{0} 달성", levelGoal), false);

            if (!string.IsNullOrEmpty(spriteName))
            {
                LevelIcon.SetSprite(spriteName);
            }

            // A negative levelReward would wrap to a huge value in this ulong cast, so callers
            // pass zero or more.
            string formatLevelReward = NGameProcess.NField.NFunction.Common.FormatMoneyType((ulong)levelReward);
            TextLevelReward.SetText(formatLevelReward, false);
        }
    }
}
