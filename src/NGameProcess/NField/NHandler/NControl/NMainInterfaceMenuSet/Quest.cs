/*
 * Opens the quest menu on release, passing null as its argument; down, long-press and hover do
 * nothing.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet
{
    public class Quest : IHandler
    {
        public Quest()
        {
        }

        public void OnDown()     { }
        public void OnLongDown() { }
        public void OnHover()    { }

        public void OnUp()
        {
            global::NGameProcess.NField.NFunction.QuestMenu.Open(null);
        }
    }
}
