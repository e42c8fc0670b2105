using UnityEngine;

namespace NGameObject.NControl.NItemPopupMultiEquipSlotPopup
{
    /// <summary>
    /// One equipment slot in the multi-equip popup; Grade is typed as an item icon, not a sprite,
    /// so it is set through the icon component.
    /// </summary>
    public class Slot : MonoBehaviour
    {

        /// <summary>
        /// 選択ボタン
        /// </summary>
        public UIBase.NComponent.CUIButton BtnSelect;

        /// <summary>
        /// アイテムアイコン
        /// </summary>
        public UIBase.NComponent.CUIItemIcon Icon;

        /// <summary>
        /// グレード
        /// </summary>
        public UIBase.NComponent.CUIItemIcon Grade;

    }
}
