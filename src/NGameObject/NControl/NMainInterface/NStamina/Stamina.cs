/*
 * References for the stamina display: enabled and disabled states, an animated effect, portrait
 * and stamina sprites, a time text, an info button and two effect flags.
 */
namespace NGameObject.NControl.NMainInterface.NStamina
{
    using UIBase.NComponent;
    using UnityEngine;

    public class Stamina : MonoBehaviour
    {
        public GameObject EnableObject;
        public GameObject DisableObject;
        public CUISpriteAnim Effect;
        public CUISprite PortraitSprite;
        public CUISprite StaminaSprite;
        public CUIText TextTime;
        public CUIButton BtnInfo;
        public bool WarnningEffect;
        public bool CriticalEffect;
    }
}
