/*
 * Icon and description widgets for one row of the disassemble confirm popup.
 */
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NDisassembleNew
{
    public class ConfirmPopupListItem : UIListItem
    {
        public CUIItemIcon Icon;
        public CUIText Desc;
    }
}
