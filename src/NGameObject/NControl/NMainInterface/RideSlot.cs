/*
 * Slot view that swaps between an active and an inactive child group. ShowActiveSet shows the ride
 * icon at 1.5 size and sets the active button's state from isCallState. ShowInActiveSet puts the
 * blank64 sprite on the icon and shows the regist icon only for a registration slot. Handlers for
 * both buttons are assigned together through SetButtonHandler.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NMainInterface
{
    public class RideSlot : MonoBehaviour
    {
        public GameObject ActiveSet;
        public GameObject InActiveSet;
        public GameObject RegistIcon;
        public TweenAlpha RegistEffect;
        public CUIItemIcon Icon;
        public CUIButton ActiveButton;
        public CUIButton InActiveButton;

        public void ShowActiveSet(string iconName, bool isCallState)
        {
            ActiveSet.SetActive(true);
            InActiveSet.SetActive(false);
            ActiveButton.SetState(isCallState);

            Icon.SetSpriteCustomSize(iconName, 1.5f);
        }

        public void ShowInActiveSet(bool isRegistSlot)
        {
            ActiveSet.SetActive(false);
            InActiveSet.SetActive(true);
			RegistIcon.SetActive(isRegistSlot);

            Icon.SetSprite("blank64", false);
        }

		public void SetButtonHandler(NBase.NObject.IHandler activeHandler, NBase.NObject.IHandler InActiveHandler)
		{
			ActiveButton.Handler = activeHandler;
			InActiveButton.Handler = InActiveHandler;
		}
    }
}
