/*
 * One elite dungeon row with an info button, icon, level text, selection mark and four state sets.
 * It also holds the dungeon's Elite flyweight and its list index, both set from code.
 */
using Flyweight = Logic.NTable.NFlyweight.NWorld.Elite.Flyweight;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NEliteDungeon
{
    public class DungeonInfo : UIListItem
    {
        public CUIButton BtnDungeonInfo;
        public CUISprite ItemIcon;

        public GameObject EnableSet;
        public GameObject PassSet;
        public GameObject CommingSoonSet;
        public GameObject DisableSet;

        public CUIText TextLevel;

        public GameObject SelectMark;


        public Flyweight Flyweight { get; set; }
        public ushort ListIndex { get; set; }

    }
}
