/*
 * List item for one mini-dungeon entry. It holds its list position and a table index, plus widgets
 * for the default and selected states, the buff slots and the cash cost.
 */
using System.Collections.Generic;

using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NMiniDungeonPopup.NInfoPopup
{
    public class NewMiniDungeonInfo : UIListItem
    {
        public int Index { get; set; }
        public int MiniFlyweightIndex { get; set; }

        public CUIText TextDefaultSetNumber;

        public GameObject SelectObject;
        public CUIText TextSelectSetNumber;
        public CUIText TextTime;

        /// <summary>
        /// BuffIconDisableList and BuffDescList are separate lists, and nothing here keeps their
        /// lengths in step.
        /// </summary>
        public List<GameObject> BuffIconDisableList;
        public List<CUIText> BuffDescList;

        public CUIButton BtnSelect;
        public GameObject CashIconObject;
        public CUIText TextCashCost;
        public CUIText TextFreeCashCost;
    }
}
