/*
 * Shows a cooldown as a slider ratio plus remaining-time text; Clear resets these to 0 and an
 * empty string.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameObject.NControl.NCommon
{
	public class CoolTime : MonoBehaviour
	{
		public CUISlider Slider;

		public CUIText RemainTime;
		
		public void SetData(float ratio, string remainTime)
		{
			this.Slider.SetValue(ratio);
			this.RemainTime.SetText(remainTime);
		}

		public void Clear()
		{
			this.Slider.SetValue(0);
			this.RemainTime.SetText(string.Empty);
		}
	}
}
