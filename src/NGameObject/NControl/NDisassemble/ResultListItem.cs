/*
 * Name, count and icon widgets for one row of the disassemble result list.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NDisassemble
{
    public class ResultListItem : UIListItem
    {
        public CUIText ItemName;

        public CUIText Count;

        public CUISprite Icon;

    }
}
