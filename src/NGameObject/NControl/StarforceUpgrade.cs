/*
 * Holds the star force upgrade window's tab control, the three tab buttons and panels, the base
 * frame, and the ask, notice, result, mini game, restore, initialize and fail popups as fields for
 * other code to drive. Its one behaviour is naming CloseButton as the window's back-key target.
 */
using UIBase.NComponent;
using UnityEngine;
using NGameObject.NControl.NStarforceUpgrade;

namespace NGameObject.NControl
{
    /// <summary>
    /// Star force upgrade window with upgrade, transmission and toad hammer tabs plus its result,
    /// notice, mini game, restore and upgrade reset popups.
    /// </summary>
    public class StarforceUpgrade : IControl
    {
        public enum ETab
        {
            Upgrade,
            Transmission,
            ToadHammer,
        }

        public CUITab Tab;
        public CUIButton CloseButton;
        public CUIButton ButtonUpgradeTab;
        public CUIButton ButtonTransmissionTab;
        public CUIButton ButtonToadhammerTab;

        public GameObject BaseFrame;

        public UpgradeTab UpgradeTab;
        public TransmissionTab TransmissionTab;
        public ToadHammerTab ToadHammerTab;

        public UpgradeAskPopup UpgradeAskPopup;
        public UpgradeNoticePopup UpgradeNoticePopup;
        public NStarforceUpgrade.UpgradeResultPopup UpgradeResultPopup;
        public UpgradeMiniGamePopup UpgradeMiniGamePopup;
        public RestorePopup RestorePopup;
        public InitializeAskPopup InitializeAskPopup;
        public InitializeLackPopup InitializeLackPopup;
        public InitializeResultPopup InitializeResultPopup;

        public FailPopup FailPopup;

        /// <summary>
        /// Only CloseButton is stacked here, so the back key closes the whole window rather than an
        /// open popup, unless another control pushes a button later.
        /// </summary>
        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
