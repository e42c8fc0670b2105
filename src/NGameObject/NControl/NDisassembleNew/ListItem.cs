/*
 * One row of the newer disassemble list. It holds inspector-bound widgets plus hidden per-row
 * state that code sets: a list index, three Metho values, the bag slot and the logic item.
 */
using NGameObject.NControl.NTransactionSet;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NDisassembleNew
{
    public class ListItem : UIListItem
    {
        /// <summary>
        /// Defaults to -1 before any position is assigned.
        /// </summary>
        [HideInInspector]
        public int index = -1;

        [HideInInspector]
        public int OriginMetho;
        [HideInInspector]
        public int HottimeMetho;
        [HideInInspector]
        public int CurrentMetho;

        [HideInInspector]
        public BagSlot BagSlot;
        [HideInInspector]
        public Logic.NFeature.Item LogicItem;

        public CUIText ItemName;
        public CUISprite Icon;
        public CUISprite ItemGrade;

        public CUIButton ItemInfoButton;

        public CUIText Metho;
        public CUIText Level;

        public GameObject HotTimeTag;

    }
}
