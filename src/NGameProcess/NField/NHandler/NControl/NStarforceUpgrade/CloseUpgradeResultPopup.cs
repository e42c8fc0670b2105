/*
 * Closes the upgrade result popup on touch release by delegating to
 * StarforceUpgrade.CloseUpgradeResultPopup. Every other input callback of this handler is empty.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
    public class CloseUpgradeResultPopup : NBase.NObject.IHandler
    {
        #region Method

        /// <summary>
        /// 생성자
        /// </summary>
        public CloseUpgradeResultPopup()
        {
        }

        #endregion

        #region IHandler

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
            NFunction.StarforceUpgrade.CloseUpgradeResultPopup();
        }

        #endregion
    }
}
