/*
 * Implements NObject.IHandler with a parameterless constructor and four empty callbacks, so any
 * press, hold, hover or release does nothing.
 */
using NBase;
using NObject = NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NSkillMenu
{
    public class ShowNextDescDummy : NObject.IHandler
    {
        public ShowNextDescDummy() { }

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
