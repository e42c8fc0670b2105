/*
 * A pet slot that shows one of two sets. The active set has an icon, a call state and an expiry
 * mark; the inactive set has an optional register icon.
 */
namespace NGameObject.NControl.NMainInterface
{
    using NBase.NObject;
    using UIBase.NComponent;
    using UnityEngine;

    public class PetSlot : MonoBehaviour
    {
        public GameObject ActiveSet;
        public GameObject InActiveSet;
        public GameObject RegistIcon;
        public GameObject ExpireIcon;
        public TweenAlpha RegistEffect;
        public CUIItemIcon Icon;
        public CUIButton ActiveButton;
        public CUIButton InActiveButton;

        public void SetButtonHandler(IHandler activeHandler, IHandler InActiveHandler)
        {
            this.ActiveButton.Handler = activeHandler;
            this.InActiveButton.Handler = InActiveHandler;
        }

        /// <summary>
        /// Shows the active set and hides the inactive one. The icon is drawn at custom size 1.5,
        /// and the expire icon follows isExpired, so passing false hides it again.
        /// </summary>
        public void ShowActiveSet(string iconName, bool isCallState, bool isExpired)
        {
            this.ActiveSet.SetActive(true);
            this.InActiveSet.SetActive(false);
            this.ActiveButton.SetState(isCallState, true);
            this.Icon.SetSpriteCustomSize(iconName, 1.5f);
            this.ExpireIcon.SetActive(isExpired);
        }

        /// <summary>
        /// Only swaps the sets and the register icon; the active set's icon and expire mark keep
        /// their last values.
        /// </summary>
        public void ShowInActiveSet(bool isRegistSlot)
        {
            this.ActiveSet.SetActive(false);
            this.InActiveSet.SetActive(true);
            this.RegistIcon.SetActive(isRegistSlot);
        }
    }
}
