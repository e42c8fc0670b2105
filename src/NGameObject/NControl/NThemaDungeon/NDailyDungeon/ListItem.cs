/*
 * Row of the daily dungeon boss list with a button, a thumbnail and a cover object; it carries no
 * logic.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NThemaDungeon.NDailyDungeon
{
    public class ListItem : UIListItem
    {
        public CUIButton Button;
        public CUISprite Thumbnail;
        public UnityEngine.GameObject Cover;



        public ListItem()
        {
        }
    }
}
