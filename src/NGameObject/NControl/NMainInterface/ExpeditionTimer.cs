/*
 * Counts down to the end time given to Open, writing minutes and seconds each frame while open;
 * Close stops the count and hides the object.
 */
namespace NGameObject.NControl.NMainInterface
{
	public class ExpeditionTimer : UnityEngine.MonoBehaviour
	{
		public UIBase.NComponent.CUIText TextMinute;
		public UIBase.NComponent.CUIText TextSecond;

		private System.DateTime playEndTime = System.DateTime.MinValue;

		private bool timeStart;

		public bool IsOpen()
		{
			return this.gameObject.activeInHierarchy;
		}

		public void Open(System.DateTime playEndTime)
		{
			NGameProcess.NField.NHandler.NControl.Common.SetDigitFont(this.gameObject);

			this.gameObject.SetActive(true);

			var currentTick = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			timeStart = true;
			this.playEndTime = playEndTime;
		}

		public void Close()
		{
			this.timeStart = false;
			this.playEndTime = System.DateTime.MinValue;
			this.gameObject.SetActive(false);
		}

		private void LateUpdate()
		{
			if (!this.gameObject.activeSelf)
			{
				return;
			}

			if (!timeStart)
			{
				return;
			}

			this.TextMinute.SetText("00");
			this.TextSecond.SetText("00");

			var currentTick = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			var time = playEndTime - currentTick;

			// minute is the whole of TotalMinutes, so it can go past 59, while second is only the
			// seconds part. Example: 125 s left shows 02 and 05; past the end time both show 00.
			var minute = (int)time.TotalMinutes;
			var second = time.Seconds;

			if (0 > minute || 0 > second)
			{
				minute = 0;
				second = 0;
			}

			var timeStatus = false;

			// Seconds never exceeds 59, so this picks the second colour tag whenever less than a
			// minute remains; the "0#" format pads to two digits.
			if (minute == 0 && 60 >= second)
			{
				timeStatus = true;
			}

			var minuteString = string.Empty;
			var secondString = string.Empty;

			if (!timeStatus)
			{
				minuteString = string.Format("[FFC000]{0:0#}", minute);
				secondString = string.Format("[FFC000]{0:0#}", second);
			}
			else
			{
				minuteString = string.Format("[FF0000]{0:0#}", minute);
				secondString = string.Format("[FF0000]{0:0#}", second);
			}

			this.TextMinute.SetText(minuteString);
			this.TextSecond.SetText(secondString);
		}
	}
}
