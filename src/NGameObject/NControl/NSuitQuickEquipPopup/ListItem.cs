/*
 * Row of the quick-equip suit popup, with an item icon, a grade and a name. It has one-value and
 * two-value ability displays, set and state marks, and a label icon.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NGameObject.NControl.NSuitQuickEquipPopup
{
    public class ListItem : UIBase.NObject.ListItem
    {
        public UIBase.NComponent.CUISprite Icon;
        public UIBase.NComponent.CUISprite Grade;
        public UIBase.NComponent.CUIText Name;

        public UIBase.NComponent.CUIText AbilitySingle;
        public UIBase.NComponent.CUISprite AbilitySingleIcon;
        public GameObject AbilityDouble;
        public List<UIBase.NComponent.CUIText> AbilityDoubleTextList;
        public List<UIBase.NComponent.CUISprite> AbilityDoubleIconList;

        public GameObject ItemSet;
        public GameObject ImpossibleMark;
        public GameObject ExpiredMark;
        public GameObject Destroyed;

        public UIBase.NComponent.CUIItemIcon Label;

        /// <summary>
        /// Resets only the icon, the grade and the impossible and expired marks. Name, abilities,
        /// ItemSet, Destroyed and Label keep whatever values they last had.
        /// </summary>
        public override void Clear()
        {
            this.Icon.Clear();
            this.Grade.Disable();

            this.ImpossibleMark.SetActive(false);
            this.ExpiredMark.SetActive(false);
        }
    }
}
