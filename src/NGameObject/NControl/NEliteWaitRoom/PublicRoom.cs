/*
 * Counts down a room timer. SetCountDown turns a number of seconds into a tick deadline, and
 * Update each frame shows the whole seconds left, or 0 once the deadline passes.
 */
using UnityEngine;

using UBNC = UIBase.NComponent;

namespace NGameObject.NControl.NEliteWaitRoom
{
	public class PublicRoom : MonoBehaviour
	{
		public GameObject MasterObject;
		public UBNC.CUIButton BtnExtend;
		public UBNC.CUIButton BtnInvite;
		public UBNC.CUIButton BtnStart;
		public UBNC.CUIButton BtnMasterExit;

		public GameObject EntryObject;
		public UBNC.CUIButton BtnEntryExit;

		public UBNC.CUIText TextBtnSecond;
		public UBNC.CUIText TextSecond;
		ulong countDown = 0ul;
		/// <summary>
		/// Starts at 0, so until SetCountDown runs, Update shows 0.
		/// </summary>
		public ulong endTick = 0ul;
		public ulong InitExtendSec = 0ul;

		public void SetCountDown(uint countDown )
		{
			this.countDown = countDown;
			// The uint argument is stored in the ulong field first, so the × 1000 is done in 64
			// bits; 30 seconds at tick 5000 gives endTick 35000.
			this.endTick = (ulong)Swift.Infra.Clock.Ticker.TickCount + (this.countDown * 1000ul);
			TextSecond.SetText(this.countDown.ToString());
		}

		public void Update()
		{
			ulong msec = (ulong)Swift.Infra.Clock.Ticker.TickCount;

			if (msec >= this.endTick)
			{
				TextSecond.SetText("0");
				return;
			}
			else
			{
				// Rounds up so the display never reads 0 before the end; 1500 ms left shows 2, 1 ms
				// left shows 1, and 30000 ms left shows 30.
				this.countDown = (this.endTick - msec + 999) / 1000;
				TextSecond.SetText(this.countDown.ToString());
			}
		}
	}
}
