/*
 * Hosts three weather-effect result sub-popups. Each Open method enables this control and then
 * activates one sub-popup, leaving the others as they are.
 */
using UnityEngine;

using Logic;

using NGameObject.NControl.NWeatherEffectResultPopup;

namespace NGameObject.NControl {
    public class WeatherEffectResultPopup : IControl {
        public WeathEffectVerifyUsePopup verifyUsePopup;

        public WeatherEffectNotMessagePopup notMessagePopup;

        public WeatherEffectInUsePopup inUsePopup;

        public bool MaxMessageLengthFlag;

        /// <summary>
        /// Fixed at 20, because the property has no setter.
        /// </summary>
        private int maxMessageLength = 20;
        public int MaxMessageLength {
            get { return maxMessageLength; }
        }

        public override void SetBackButton() {
        }

        public void OpenVerifyUsePopup() {
            this.Enable(true);
            verifyUsePopup.gameObject.SetActive(true);
        }

        public void OpenFailNotMessage() {
            this.Enable(true);
            notMessagePopup.gameObject.SetActive(true);
        }

        public void OpenFailInUse() {
            this.Enable(true);
            inUsePopup.gameObject.SetActive(true);
        }
    }
}
