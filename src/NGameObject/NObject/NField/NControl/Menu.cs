/*
 * Keeps three menu flags, all false at the start, and exposes the menu control.
 */
using ClientLogic.Table.NFlyweight.NDummy;

namespace NGameObject.NObject.NField.NControl
{
    public class Menu : AObjectControl
    {
        public bool IsMemory = false;
        public bool IsUpdatedBackground = false;
        public bool IsSortedMenu = false;

        public NGameObject.NControl.Menu Control
        {
            get { return this.GetControl() as NGameObject.NControl.Menu; }
        }
    }
}
