/*
 * Releasing the right button moves the quick slot registration popup one step right.
 */
using NGameObject.NObject;
using NGameProcess.NField.NFunction;

using Swift.Infra;
namespace NGameProcess.NField.NHandler.NControl.NItemQuickSlotRegistPopup
{
    public class Right : NBase.NObject.IHandler
    {
        public Right()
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
            ItemQuickSlotRegistPopup.MoveRight();
        }
    }
}
