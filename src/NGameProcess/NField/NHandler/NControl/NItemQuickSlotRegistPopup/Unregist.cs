/*
 * Sends an unregistration packet for the quick slot at the offset given when the handler was
 * constructed.
 */
using Logic.NFeature;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NItemQuickSlotRegistPopup
{
    public class Unregist : NBase.NObject.IHandler
    {
        private byte offset;

        public Unregist(byte offset)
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
            ItemQuickSlotRegistPopup.SendUnregistPacket(offset);
        }
    }
}
