/*
 * Opens the event duty notify popup on release. NEventDutyNotifyPopup.Close closes it again.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NEventDuty
{
	public class Question : NBase.NObject.IHandler
	{
		public Question() {}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}

		public void OnUp()
		{
			NGameProcess.NField.NFunction.EventDuty.OpenNotifyPopup();
		}
	}
}
