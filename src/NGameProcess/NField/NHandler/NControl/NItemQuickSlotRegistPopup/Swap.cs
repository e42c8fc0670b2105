/*
 * Sends a registration packet for the stored slot offset on release. Unlike Regist, it makes no
 * target or condition checks first.
 */
using NGameObject.NObject;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NItemQuickSlotRegistPopup
{
    public class Swap : NBase.NObject.IHandler
    {
        private byte offset;

        public Swap(byte offset)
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
            ItemQuickSlotRegistPopup.SendRegistPacket(offset);
        }
    }
}
