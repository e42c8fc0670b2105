/*
 * Closes the upgrade notice popup by calling StarforceUpgrade.CloseUpgradeNoticePopup on release.
 * This is the popup OpenUpgradeAskPopup opens when money or materials are short.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
    public class CloseUpgradeNoticePopup : NBase.NObject.IHandler
    {
        #region Method

        /// <summary>
        /// 생성자
        /// </summary>
        public CloseUpgradeNoticePopup()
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
            NFunction.StarforceUpgrade.CloseUpgradeNoticePopup();
        }

        #endregion
    }
}
