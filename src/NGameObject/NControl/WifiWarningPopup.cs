/*
 * Holds the title texts, description and OK button of a Wi-Fi warning popup, with no back binding.
 */
using UnityEngine;

using UIBase.NComponent;

namespace NGameObject.NControl {
    public class WifiWarningPopup : IControl {
        public CUITextDouble Title;
        public CUITextDouble MaintenanceTitle;
        public CUIText TextDisc;

        public CUIButton OkButton;

        public override void SetBackButton() {
        }
    }
}
