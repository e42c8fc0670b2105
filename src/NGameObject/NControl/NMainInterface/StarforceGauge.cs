/*
 * Hides an effect once a set number of seconds has passed since InitTimer, using real time so that
 * Time.timeScale does not stretch it. SetVisibleTime only stores the duration and turns on the
 * Effect of the field's main interface gauge, so InitTimer must be called to restart the clock.
 * Example: InitTimer at 10.0 s followed by SetVisibleTime(3) hides the effect on the first frame
 * after 13.0 s.
 */
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl.NMainInterface
{
    public class StarforceGauge : MonoBehaviour
    {
		public CUISlider Slider;
		public CUIText ValueText;
		public GameObject Effect;

		private float startVisibleTime = 0;
		private int visibleTime = 0;

		public bool IsVisibleTIme
		{
			get
			{
				float passedTime = Time.realtimeSinceStartup - startVisibleTime;

				if(passedTime > visibleTime)
				{
					return false;
				}

				return true;
			}
		}

		public void SetVisibleTime(int second)
		{
			visibleTime = second;

			NObject.Field field = NObject.Static.Instance.Field;

			if(field == null)
			{
				return;
			}

			NControl.MainInterface mainInterface = field.MainInterface.Control;

			if(mainInterface == null)
			{
				return;
			}

			mainInterface.StarforceGauge.Effect.SetActive(true);
		}

		public void InitTimer()
		{
			startVisibleTime = Time.realtimeSinceStartup;
		}

		public void Update()
		{
			if(IsVisibleTIme == false)
			{
				Effect.SetActive(false);
			}
		}
    }
}
