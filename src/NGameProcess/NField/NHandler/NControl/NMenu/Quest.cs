/*
 * On button release, opens the quest menu; press, long press and hover do nothing.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NMenu
{
    public class Quest : IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}
        public void OnUp()
        {
            NFunction.QuestMenu.Open();
        }
    }
}
