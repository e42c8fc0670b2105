/*
 * A list item that holds an item's name, level and upgrade texts, select and info buttons, grade,
 * icon and potential sprites, and upgrade and equipped markers, plus the logic Item it stands for.
 */
using UIBase.NComponent;
using UIBase.NObject;
using UIBase.NObject.NList;
using UnityEngine;
using Logic.NFeature;
namespace NGameObject.NControl.NStarforceToadHammer
{
    public class ToadHammerListItem : UIListItem
    {
        public CUIText ItemName;
        public CUIText ItemLevel;
        public CUIText ItemUpgrade;
        public CUIButton ButtonSelect;
        public CUIButton ButtonItemInfo;
        public CUISprite ItemGrade;
        public CUISprite Icon;
        public CUISprite ItemPotential;

        public GameObject Upgrade;
        public GameObject IsEquiped;

        /// <summary>
        /// HideInInspector keeps this public field out of the inspector.
        /// </summary>
        [HideInInspector]
        public Item LogicItem;

    }
}
