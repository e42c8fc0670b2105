/*
 * List item that shows one monster set as two portraits, each with a backing sprite, level text
 * and name text. It also keeps its list position, a set index and the table row it displays.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;
using Logic.NTable.NFlyweight.NMiniDungeon;

namespace NGameObject.NControl.NMiniDungeonPopup.NInfoPopup
{
    public class NewMonsterSetItem : UIListItem
    {
        public int ListIndex { get; set; }
        public int DummySetIndex { get; set; }

        public GameObject PortraitDummyA;
        public CUISprite PortraitDummyABackSprite;
        public CUIText TextLevelDummyA;
        public CUIText TextNameDummyA;

        public GameObject PortraitDummyB;
        public CUISprite PortraitDummyBBackSprite;
        public CUIText TextLevelDummyB;
        public CUIText TextNameDummyB;

        /// <summary>
        /// Table row for this set; it is null until something assigns it.
        /// </summary>
        public Logic.NTable.NFlyweight.NMiniDungeon.MonsterSet.Flyweight Flyweight { get; set; }
    }
}
