/*
 * Releasing the equipment info popup's cancel control disables the popup's control and clears its
 * focused item. The popup is then unloaded through the loader, and the field's reference is set to
 * null.
 */
#region

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;

#endregion

namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
    public class Cancel : IHandler
    {
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            var field = Static.Instance.Field;
            var itemInfoPopupControl = field.ItemInfoPopup.Control;

            // Disabling and unfocusing go through the field's popup reference, so they must run
            // before that reference is nulled below.
            Static.Instance.Field.ItemInfoPopup.Control.Disable();
            Static.Instance.Field.ItemInfoPopup.FocusItem = null;

            var fieldItem = Static.Instance.Field;
            Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(fieldItem.ItemInfoPopup);
            fieldItem.ItemInfoPopup = null;
        }
    }
}
