/*
 * Holds the buttons, member name and target character number of a guild kick confirmation panel,
 * and resets the buttons through Clear.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NGuildManagePopup
{
    public class KickGroup : MonoBehaviour
    {
        public CUIButton CloseButton;
        public CUIButton OkButton;
        public CUIButton OkDisableButton;
        public CUIText GuilderName;
        public CUIButton MButton;
        public CUIButton AButton;
        public CUIButton PButton;
        public CUIButton LButton;
        public CUIButton EButton;

        public ulong KickCharNo { get; set; }

        /// <summary>
        /// Resets only the buttons, the same way as the other manage panels. KickCharNo and
        /// GuilderName keep their last values until they are set again.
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
