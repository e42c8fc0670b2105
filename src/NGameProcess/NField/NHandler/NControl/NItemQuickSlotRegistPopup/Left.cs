/*
 * Releasing the left button moves the quick slot registration popup one step left.
 */
using NGameObject.NObject;
using NGameProcess.NField.NFunction;

using Swift.Infra;
namespace NGameProcess.NField.NHandler.NControl.NItemQuickSlotRegistPopup
{
    public class Left : NBase.NObject.IHandler
    {
        public Left()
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
            ItemQuickSlotRegistPopup.MoveLeft();
        }
    }
}
