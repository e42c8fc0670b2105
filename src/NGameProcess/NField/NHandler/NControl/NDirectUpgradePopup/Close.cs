/*
 * Close button of the direct-upgrade popup; release calls Common.Close and the down, long-down and
 * hover events do nothing.
 */
using NBase.NObject;
using NGameProcess.NField.NFunction.NDirectUpgrade;

namespace NGameProcess.NField.NHandler.NControl.NDirectUpgradePopup
{
    public class Close : IHandler
    {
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
            NFunction.NDirectUpgrade.Common.Close();
        }
    }
}
