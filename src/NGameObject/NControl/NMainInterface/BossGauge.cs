/*
 * Holds the boss health gauge's slider, its sprites and the agent it is shown for.
 */
using UnityEngine;

namespace NGameObject.NControl.NMainInterface
{
    public class BossGauge : MonoBehaviour
    {
        public NGameObject.NObject.NField.Agent OwnerAgent
        {
            get;
            set;
        }

        public UIBase.NComponent.CUISlider Slider;
        public UIBase.NComponent.CUISprite SliderBackground;
        public UIBase.NComponent.CUISprite SliderForeground;
        public UIBase.NComponent.CUISprite Portrait;
    }
}
