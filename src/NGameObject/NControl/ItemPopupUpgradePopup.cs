using UIBase.NComponent;
using UnityEngine;
using NGameObject.NControl.NItemPopupUpgradePopup;

namespace NGameObject.NControl
{
    /// <summary>
    /// Upgrade window with upgrade, transmission and toad hammer tabs plus its result and notice
    /// sub-popups.
    /// </summary>
    public class ItemPopupUpgradePopup : IControl
    {
        public enum ETab
        {
            Upgrade, 
            Transmission, 
            ToadHammer,
            /// <summary>
            /// Count sentinel for the tabs, not a tab.
            /// </summary>
            __MAX__,
        }

        #region fields

        public CUITab Tab;
        public CUIButton CloseButton;
        public CUIButton ButtonUpgradeTab;
        public CUIButton ButtonTransmissionTab;
        public CUIButton ButtonToadhammerTab;

        public GameObject BaseFrame;

        public NStarforceUpgrade.UpgradeTab UpgradeTab;
        public NStarforceUpgrade.TransmissionTab TransmissionTab;
        public NStarforceUpgrade.ToadHammerTab ToadHammerTab;

        public NStarforceUpgrade.UpgradeAskPopup UpgradeAskPopup;
        public NStarforceUpgrade.UpgradeNoticePopup UpgradeNoticePopup;
        public UpgradeResultPopup UpgradeResultPopup;
        public NStarforceUpgrade.UpgradeMiniGamePopup UpgradeMiniGamePopup;

        public FailPopup FailPopup;

        #endregion

        // --------------------------------------------------------------------
        // Custom Func
        // --------------------------------------------------------------------

        public override void SetBackButton()
        {
            // Back closes the whole upgrade window.
            StackBackButton.Push(CloseButton);
        }

        public override void SetTutorial()
        {
        }
    }
}
