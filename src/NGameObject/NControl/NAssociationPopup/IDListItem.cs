/*
 * One row of the ID list: a text showing the ID and a button to select it.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NAssociationPopup
{
    public class IDListItem : UIListItem
    {
        public CUIText          ID;
        public CUIButton        ButtonSelect;
    }
}
