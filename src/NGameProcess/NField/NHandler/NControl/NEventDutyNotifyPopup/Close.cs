/*
 * Closes the event duty notify popup, which the Question handler opens, through
 * EventDuty.CloseNotifyPopup.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameProcess.NField.NHandler.NControl.NEventDutyNotifyPopup
{
	public class Close : NBase.NObject.IHandler
	{
		public Close() {}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}

		public void OnUp()
		{
			NGameProcess.NField.NFunction.EventDuty.CloseNotifyPopup();
		}
	}
}
