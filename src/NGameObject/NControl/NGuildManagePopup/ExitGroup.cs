/*
 * Holds the buttons of a guild exit confirmation panel, and puts them back into their starting
 * state through Clear.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NGuildManagePopup
{
    public class ExitGroup : MonoBehaviour
    {
        public CUIButton CloseButton;
        public CUIButton OkButton;
        public CUIButton OkDisableButton;
        public CUIButton MButton;
        public CUIButton AButton;
        public CUIButton PButton;
        public CUIButton LButton;
        public CUIButton EButton;

        /// <summary>
        /// Hides the OK and close buttons, shows OkDisableButton in their place, and calls
        /// SetState(false, true) on each of the five letter buttons.
        /// </summary>
        public void Clear()
        {
            OkButton.gameObject.SetActive(false);
            CloseButton.gameObject.SetActive(false);
            OkDisableButton.gameObject.SetActive(true);
            MButton.SetState(false, true);
            AButton.SetState(false, true);
            PButton.SetState(false, true);
            LButton.SetState(false, true);
            EButton.SetState(false, true);
        }
    }
}
