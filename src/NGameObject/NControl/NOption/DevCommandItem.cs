/*
 * List item that shows one developer command string with a button and a reference to the
 * DevCommandMenu it belongs to.
 */
using UnityEngine;
using UIBase.NComponent;
using UIBase.NObject.NList;

namespace NGameObject.NControl.NOption
{
    public class DevCommandItem : UIListItem
    {
        public CUIText command;
        public CUIButton button;

        public DevCommandMenu ParentMenu { get; set; }
    }
}
