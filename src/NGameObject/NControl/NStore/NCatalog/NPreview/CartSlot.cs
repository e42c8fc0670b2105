using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NStore.NCatalog.NPreview
{
    /// <summary>
    /// One slot of the preview cart: blank, or the icon of a cart entry with its wear and remove
    /// buttons; EquipIndicateObject shows while the entry is worn by the preview character.
    /// </summary>
    public class CartSlot : MonoBehaviour
    {
        public int SlotIndex;

        public GameObject BlankSlotObject;
        public GameObject ItemSlotObject;
        public CUIItemIcon ItemIcon;
        public GameObject EquipIndicateObject;

        public CUIButton BtnEquip;
        public CUIButton BtnRemove;
    }
}
