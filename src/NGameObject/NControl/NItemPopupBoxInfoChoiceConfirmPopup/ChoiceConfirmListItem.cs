using UnityEngine;

namespace NGameObject.NControl.NItemPopupBoxInfoChoiceConfirmPopup
{
    /// <summary>
    /// 選択画面リストアイテム
    /// </summary>
    public class ChoiceConfirmListItem : UIBase.NObject.NList.UIListItem
    {

        /// <summary>
        /// アイテムアイコン
        /// </summary>
        public UIBase.NComponent.CUIItemIcon Icon;

        /// <summary>
        /// 名前
        /// </summary>
        public UIBase.NComponent.CUIText TextName;

        /// <summary>
        /// アイテム数
        /// </summary>
        public UIBase.NComponent.CUIText TextCount;

    }
}
