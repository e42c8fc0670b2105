using UnityEngine;
using UIBase.NObject.NList;
using UIBase.NComponent;
using NBase.NObject;
using Logic.NFeature;

namespace NGameObject.NControl.NItemPopupUpgradePopup.NToadHammer
{
    /// <summary>
    /// 強化候補リスト項目
    /// </summary>
    public class UpgradeToadHammerListItem : UIListItem
    {

        /// <summary>
        /// アイテム名
        /// </summary>
        public CUIText ItemName;

        /// <summary>
        /// アイテムレベル
        /// </summary>
        public CUIText ItemLevel;

        /// <summary>
        /// アイテムの強化値
        /// </summary>
        public CUIText ItemUpgrade;

        /// <summary>
        /// アイコン
        /// </summary>
        public CUISprite Icon;

        /// <summary>
        /// グレード
        /// </summary>
        public CUISprite ItemGrade;

        /// <summary>
        /// ポテンシャル
        /// </summary>
        public CUISprite ItemPotential;

        /// <summary>
        /// アイテム選択ボタン
        /// </summary>
        public CUIButton ButtonSelect;

        /// <summary>
        /// アイテム表示ボタン
        /// </summary>
        public CUIButton ButtonItemInfo;

        /// <summary>
        /// 強化値部分
        /// </summary>
        public GameObject Upgrade;

        /// <summary>
        /// 装備中フレーム
        /// </summary>
        public GameObject IsEquiped;

        /// <summary>
        /// ロジックアイテム
        /// </summary>
        [HideInInspector]
        public Logic.NFeature.Item LogicItem;

    }
}
