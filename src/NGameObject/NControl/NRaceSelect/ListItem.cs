/*
 * A race selection list row holding a button, sprite, local and English name texts and a new-mark
 * object. Flyweight holds the race table entry for the row.
 */
using Swift;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NRaceSelect
{
    public class ListItem : UIListItem
    {
        public GameObject NewMark;
        public CUIButton Button;
        public CUISprite Sprite;
        public CUIText Name;
        public CUIText NameEng;

        public Logic.NTable.NFlyweight.NCharacter.Race.Flyweight Flyweight { get; set; }
    }
}
