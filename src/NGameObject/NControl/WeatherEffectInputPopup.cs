/*
 * Holds the buttons, text label and message length limit of a weather-effect message input popup;
 * back maps to CancelButton.
 */
using UnityEngine;

using UIBase.NComponent;

namespace NGameObject.NControl {
    public class WeatherEffectInputPopup : IControl {
        public CUIButton SubmitButton;

        public CUIButton CancelButton;
        public CUIButton InputBoutton;

        public CUIText InputText;

        public bool MaxMessageLengthFlag;

        /// <summary>
        /// Defaults to 20 and is only stored here, with no check in this class.
        /// </summary>
        private int maxMessageLength = 20;
        public int MaxMessageLength {
            set { maxMessageLength = value; }
            get { return maxMessageLength; }
        }

        public override void SetBackButton() {
            StackBackButton.Push(CancelButton);
        }
    }
}
