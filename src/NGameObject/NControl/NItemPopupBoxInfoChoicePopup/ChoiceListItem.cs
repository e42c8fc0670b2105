using UnityEngine;
using System.Collections.Generic;
using UIBase.NComponent;
using UIBase.NObject;
using UIBase.NObject.NList;
using NBase;
using Logic.NFeature;

namespace NGameObject.NControl.NItemPopupBoxInfoChoicePopup
{
    /// <summary>
    /// 選択肢画面リストアイテム
    /// </summary>
    public class ChoiceListItem : UIBase.NObject.NList.UIListItem
    {

        /// <summary>
        /// アイテムアイコン
        /// </summary>
        public CUIItemIcon Icon;

        /// <summary>
        /// アイテム数
        /// </summary>
        public CUIText TextCount;

        /// <summary>
        /// 名前
        /// </summary>
        public CUIText TextName;

        /// <summary>
        /// 残り時間
        /// </summary>
        public CUIText TextPeriod;

        /// <summary>
        /// レベル
        /// </summary>
        public CUIText TextLevel;

        /// <summary>
        /// 詳細ボタン
        /// </summary>
        public CUIButton BtnDetail;

        /// <summary>
        /// グレード
        /// </summary>
        public CUISprite SpriteGrade;

        /// <summary>
        /// 忍強化値
        /// </summary>
        public CUIText TextUpgrade;

        /// <summary>
        /// 1つ時のアビリティテキスト
        /// </summary>
        public CUIText TextAbilitySingle;

        /// <summary>
        /// 1つ時のアビリティアイコン
        /// </summary>
        public CUISprite SpriteAbilitySingleIcon;

        /// <summary>
        /// 2つ時のアビリティーObj
        /// </summary>
        public GameObject SpriteAbilityDouble;

        /// <summary>
        /// 2つ時のアビリティテキストリスト
        /// </summary>
        public List<CUIText> AbilityDoubleTextList;

       /// <summary>
        /// 2つ時のアビリティアイコンリスト
        /// </summary>
        public List<CUISprite> AbilityDoubleIconList;

        /// <summary>
        /// 選択ボタン
        /// </summary>
        public CUIButton BtnCheck;

    }
}
