/*
 * Toggles edit mode of the item quick slot registration popup on release. The popup's current mode
 * is inverted and passed to the function layer.
 */
using NGameObject.NObject;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NItemQuickSlotRegistPopup
{
    public class Edit : NBase.NObject.IHandler
    {
        public Edit()
        {
        }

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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The trace assert states the precondition that the popup is open before its mode is
            // read.
            Swift.Infra.Trace.Assert(false == (null == field.ItemQuickSlotRegistPopup));

            // For example, IsEditMode true becomes false and false becomes true.
            bool targetFlag = !field.ItemQuickSlotRegistPopup.IsEditMode;

            ItemQuickSlotRegistPopup.ChangeEditMode(targetFlag);
        }
    }
}
