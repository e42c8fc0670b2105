/*
 * Wraps the equip-slot objects of a multi-equip popup in one array: GetSlot looks a slot up by
 * index, and InitializeAllSlot calls SetState(false, true) on every slot's select button to put
 * all of them in the unselected state.
 */
using UnityEngine;

namespace NGameObject.NControl.NItemPopupMultiEquipSlotPopup
{
    /// <summary>
    /// GetSlot returns null for an index at or past the array length, but a negative index still
    /// throws IndexOutOfRangeException from the array access.
    /// </summary>
    public class SlotContainer : MonoBehaviour
    {

        /// <summary>
        /// Slot
        /// </summary>
        public Slot[] ArraySlot;

        /// <summary>
        /// Slot取得
        /// </summary>
        /// <param name="index">装備スロットindex</param>
        /// <returns>装備スロットindex</returns>
        public Slot GetSlot(int index)
        {
            // 範囲外の場合
            if (index >= this.ArraySlot.Length)
            {
                // ここには来ない
                return null;
            }

            // スロットを返す
            return this.ArraySlot[index];
        }

        /// <summary>
        /// 全スロットを非選択状態に
        /// </summary>
        public void InitializeAllSlot()
        {
            // スロット分
            foreach (Slot slot in this.ArraySlot)
            {
                // 非選択状態に
                slot.BtnSelect.SetState(false, true);
            }
        }

    }
}
