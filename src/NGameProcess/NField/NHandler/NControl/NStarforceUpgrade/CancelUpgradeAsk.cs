/*
 * Cancel button of the upgrade ask popup. On release it only calls
 * StarforceUpgrade.CloseUpgradeAskPopup, whereas ConfirmUpgradeAsk also opens the mini-game popup
 * afterwards.
 */
namespace NGameProcess.NField.NHandler.NControl.NStarforceUpgrade
{
    public class CancelUpgradeAsk : NBase.NObject.IHandler
    {
        #region Method

        /// <summary>
        /// 생성자
        /// </summary>
        public CancelUpgradeAsk()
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
        }

        #endregion
    }
}
