/*
 * Login page with ID and password input buttons. Initialize returns it to its empty state: it
 * clears both stored values, shows the label texts, and empties and hides the value texts.
 */
using UnityEngine;

using UIBase.NComponent;

namespace NGameObject.NControl.NAssociationPopup
{
    public class MaplePage : MonoBehaviour
    {
        public CUIButton        IDInputButton;
        public CUIText          IDLabelText;
        public CUIText          IDValueText;

        public CUIButton        PWInputButton;
        public CUIText          PWLabelText;
        public CUIText          PWValueText;

        public CUIButton        LoginButton;
        public string IDValue { get; set; }
        public string PWValue { get; set; }

        public void Initialize()
        {
            IDValue = string.Empty;
            PWValue = string.Empty;

            // Labels and value texts are toggled in opposite ways, so only the labels show until
            // input is entered.
            IDLabelText.gameObject.SetActive(true);
            PWLabelText.gameObject.SetActive(true);

            IDValueText.SetText(string.Empty);
            IDValueText.gameObject.SetActive(false);

            PWValueText.SetText(string.Empty);
            PWValueText.gameObject.SetActive(false);
        }
    }
}
