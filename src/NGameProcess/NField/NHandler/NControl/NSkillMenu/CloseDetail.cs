/*
 * Implements the NObject.IHandler input callbacks with empty bodies, so press, long press, hover
 * and release all do nothing.
 */
using NBase;
using NObject = NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NSkillMenu
{
    public class CloseDetail : NObject.IHandler
    {
        public CloseDetail() { }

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
        }
    }
}
