/*
 * Closes the item quick slot registration popup on release.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemQuickSlotRegistPopup
{
    public class Close : NBase.NObject.IHandler
    {
        public Close()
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
            NFunction.ItemQuickSlotRegistPopup.Close();
        }
    }
}
