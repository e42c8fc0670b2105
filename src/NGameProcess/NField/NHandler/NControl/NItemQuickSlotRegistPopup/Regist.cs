/*
 * Registers the popup's target item into the quick slot at the stored offset on release. The popup
 * closes if there is no target, and a system message appears if the slot's conditions reject the
 * item.
 */
using Logic.NFeature;
using NGameObject.NObject;
using NGameObject.NControl.NItemQuickSlotRegistPopup;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NItemQuickSlotRegistPopup
{
    public class Regist : NBase.NObject.IHandler
    {
        /// <summary>
        /// The quick slot index this button stands for, fixed when the handler is constructed.
        /// </summary>
        private byte offset;

        public Regist(byte offset)
        {
            this.offset = offset;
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
            Slot slot = ItemQuickSlotRegistPopup.GetSlot(offset);
            // The trace assert requires the offset to name an existing slot.
            Swift.Infra.Trace.Assert(null != slot);

            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight target = ItemQuickSlotRegistPopup.GetTarget();
            // Without a target item there is nothing to register, so the popup is closed instead.
            if (null == target)
            {
                ItemQuickSlotRegistPopup.Close();
                return;
            }

            string errorMessage;
            // The slot's conditions are checked against the target first. On failure the returned
            // message is shown and no packet is sent.
            bool success = NFunction.QuickSlot.Item.IsRegistable(slot.Conditions, target, out errorMessage);
            if (false == success)
            {
                SystemMessage.Notify(errorMessage);
                return;
            }

            ItemQuickSlotRegistPopup.SendRegistPacket(offset);
        }
    }
}
