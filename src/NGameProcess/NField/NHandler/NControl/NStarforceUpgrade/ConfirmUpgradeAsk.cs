/*
 * Confirms the upgrade ask popup. On release it closes that popup, then opens the upgrade
 * mini-game popup, in that order. No request is sent from this handler itself.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
    public class ConfirmUpgradeAsk : NBase.NObject.IHandler
    {
        #region Method

        /// <summary>
        /// 생성자
        /// </summary>
        public ConfirmUpgradeAsk()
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
            NFunction.StarforceUpgrade.CloseUpgradeAskPopup();
            NFunction.StarforceUpgrade.OpenUpgradeMiniGamePopup();
        }

        #endregion
    }
}
