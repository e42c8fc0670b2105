/*
 * List item for the command set list, holding a label and a button.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;


namespace NGameObject.NControl.NOption
{
    public class DevCommandSetListItem : UIListItem
    {
        public CUIText Label;
        public CUIButton Button;
    }
}
