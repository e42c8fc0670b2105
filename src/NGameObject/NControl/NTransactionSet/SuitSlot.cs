/*
 * Holds the UI widgets of one suit equipment slot and resets them to an empty state. Suit finds a
 * slot either by matching a parts code in PermissionParts together with Offset, or by comparing
 * the numeric Key of SlotButton with a UI index.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NTransactionSet
{
    public class SuitSlot : MonoBehaviour
    {
        public enum EParentGroup { Equip, CashEquip }


        ///< CacheBind>
        public CUIButton SlotButton;

        public CUISprite ItemIcon;

        public CUISprite GradeIcon;

        public CUISprite Potential;

        public CUISprite Label;

        public CUIText Upgrade;

        public CUISprite LiberationKeyIcon;

        public CUISprite RedCover;

        public TweenAlpha PlusEffect;

        public GameObject Cover;

        public GameObject PlusIcon;

        public GameObject DestroyIcon;
        ///</CacheBind>

        public EParentGroup ParentGroup;


        /// <summary>
        /// Parts codes this slot accepts. The same code can appear in several slots, and Offset
        /// tells those slots apart.
        /// </summary>
        public string[] PermissionParts;


        /// <summary>
        /// Position among the slots that share a parts code. Suit.GetEquipGroupSlot compares it
        /// with its slotIndex argument, which defaults to 0.
        /// </summary>
        public int Offset;
        
        
        /// <summary>
        /// ItemIcon and SlotButton must be bound. Each of the other widgets is reset only when it
        /// is set.
        /// </summary>
        public void Clear()
        {
            ItemIcon.Clear();
            SlotButton.SetState(false, true);

            if (null != DestroyIcon)
            {
                DestroyIcon.SetActive(false);
            }
            
            if (null != Potential)
            {
                Potential.Disable();
            }

            if (null != Label)
            {
                Label.Disable();
            }

            if (null != Upgrade)
            {
                Upgrade.Disable();
            }

            if (null != LiberationKeyIcon)
            {
                LiberationKeyIcon.Disable();
            }
        }
    }
}
