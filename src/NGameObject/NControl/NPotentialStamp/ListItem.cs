/*
 * List row for a potential stamp target item. It has the same fields as the scroll row: icon,
 * grades, select button, description, option pairs, equipped marker and LogicItem.
 */
using System.Collections.Generic;

using UIBase.NObject.NList;
using UIBase.NComponent;

using UnityEngine;

using ClientLogic.Table.NFlyweight.NLanguage;

using Logic.NFeature;
using Logic.NTable.NFlyweight.NItem;


namespace NGameObject.NControl.NPotentialStamp
{
    public class ListItem : UIListItem
    {
        public CUISprite Icon;
        public CUISprite ItemGrade;
        public CUISprite PotentialGrade;
        public CUIButton Select;
        public CUIText Desc;

        public List<Option> listOption = new List<Option>();

        /// <summary>
        /// LogicItem is hidden from the inspector and stays null until assigned by the controlling
        /// code.
        /// </summary>
        public GameObject IsEquiped;

        // #begin 임시(프로세스에서 받아가서 설정함)#
        [HideInInspector]
        public Logic.NFeature.Item LogicItem = null;
    }
}
