/*
 * Inspector-bound widgets for one row of the disassemble list, plus the logic Item it stands for,
 * which is hidden from the inspector and set from code.
 */
using NGameObject.NControl.NTransactionSet;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NDisassemble
{
    public class ListItem : UIListItem
    {
        public CUIText ItemName;

        public CUISprite Icon;
        public CUISprite ItemGrade;

        public CUIButton Select;
        public CUIButton ItemInfoButton;

        public GameObject IsEquiped;

        [HideInInspector]
        public Logic.NFeature.Item LogicItem;
    }
}
