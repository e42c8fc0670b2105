using NGameObject.NControl.NItemPopupUpgradePopup;

namespace NGameObject.NControl
{
    /// <summary>
    /// Upgrade window with upgrade, transmission and toad hammer tabs plus its result and notice
    /// sub-popups.
    /// </summary>
    public class ItemPopupUpgradePopup : StarforceUpgrade
    {
        public new enum ETab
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

        /// <summary>
        /// The tabs, buttons and popups are the star force window's own, inherited from it.
        /// </summary>
        public new FailPopup FailPopup;

        #endregion

        // --------------------------------------------------------------------
        // Custom Func
        // --------------------------------------------------------------------

        public override void SetTutorial()
        {
        }
    }
}
