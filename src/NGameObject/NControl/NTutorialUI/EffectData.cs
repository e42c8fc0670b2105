/*
 * Hides its GameObject after the packed sprite animation it watches has been seen running and then
 * stops.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NTutorialUI
{
    public class EffectData : MonoBehaviour
    {
        /// <summary>
        /// Turns true only once the animation is seen running, so an effect that has not started
        /// yet is not hidden on its first frame.
        /// </summary>
        private bool animating = false;

        public string SoundPath;
        public string EffectName;

        public CUIPackedSprite EffectAnim;

        public void LateUpdate()
        {
            if(!animating)
            {
                if(true == EffectAnim.Sprite.IsAnimating())
                {
                    animating = true;
                }
                return;
            }

            if(false == EffectAnim.Sprite.IsAnimating())
            {
                animating = false;
                gameObject.SetActive(false);
            }
        }
    };
}
