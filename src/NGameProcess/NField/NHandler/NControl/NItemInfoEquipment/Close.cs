/*
 * Releasing the equipment popup's close control always clears the focused item. If a starforce
 * transmission or toad-hammer item selection is open, the popup is only disabled and kept.
 * Otherwise it is unloaded and the field's reference is nulled.
 */
#region

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;

#endregion

namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
    public class Close : IHandler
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

            field.ItemInfoPopup.FocusItem = null;

            // Either selection being non-null is enough to take this branch, which leaves the
            // popup loaded and the field's reference intact.
            if (field.StarforceTransmissionItemSelect != null ||
                field.StarforceToadHammerItemSelect != null)
            {
                field.ItemInfoPopup.Control.Disable();
                return;
            }

            Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
            field.ItemInfoPopup = null;
        }
    }
}
