/*
 * Shows a per-second countdown for the public room. SetCountDown fixes an end time on the server
 * clock, and Update, run each frame, redraws the seconds left.
 */
using System;
using UnityEngine;

namespace NGameObject.NControl.NThemaDungeon.NQuestDungeon.NQuestWaitRoom
{
	public class PublicRoom : MonoBehaviour
	{
		/*
		 * Component
		 */
		public GameObject MasterObject;
		public UIBase.NComponent.CUIButton BtnExtend;
		public UIBase.NComponent.CUIButton BtnInvite;
		public UIBase.NComponent.CUIButton BtnStart;
		public UIBase.NComponent.CUIButton BtnMasterExit;
        public UIBase.NComponent.CUIButton BtnMasterAutoHunt;

		public GameObject EntryObject;
        public UIBase.NComponent.CUIButton BtnEntryExit;
		public UIBase.NComponent.CUIButton BtnEntryAutoHunt;

		public UIBase.NComponent.CUIText TextBtnSecond;
		public UIBase.NComponent.CUIText TextSecond;

        private int countDown = 0;

		/// <summary>
		/// Stays MinValue until SetCountDown runs, so Update shows 0 before then.
		/// </summary>
		public DateTime endTime = DateTime.MinValue;

		public void SetCountDown(int countDown)
		{
			this.countDown = countDown;
			endTime = Swift.Infra.Clock.Static.ServerTime.LocalTime().AddSeconds(this.countDown);
			TextSecond.SetText(this.countDown.ToString(), false);
		}

		public void Update()
		{
			DateTime tLocalTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			if (tLocalTime >= endTime)
			{
				TextSecond.SetText("0", false);
				return;
			}

			TimeSpan span = endTime - tLocalTime;
			// Truncates toward zero: 4.7 seconds left displays 4, and the label reads 0 once the
			// end time passes.
			countDown = (int)span.TotalSeconds;
			TextSecond.SetText(countDown.ToString(), false);
		}
	}
}
