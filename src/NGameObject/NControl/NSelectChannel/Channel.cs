/*
 * A channel entry with active and inactive visual sets, a limit mark, a focus object, a number
 * text, a slider and a button.
 */
using Swift;
using UIBase.NComponent;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameObject.NControl.NSelectChannel
{
    public class Channel : MonoBehaviour
    {
        public GameObject ActiveSet;
        public GameObject InActiveSet;
        public GameObject LimitMark;
        public GameObject Focus;
        public CUIText ChannelNumber;
        public CUISlider Slider;
        public CUIButton Button;

        /// <summary>
        /// The two sets are always given opposite values, so exactly one of them is visible after
        /// each call.
        /// </summary>
        public void SetState(bool active)
        {
            ActiveSet.SetActive(active);
            InActiveSet.SetActive(!active);
        }
    }
}
