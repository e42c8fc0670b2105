/*
 * Closes the event duty screen through EventDuty.Close when the button is released.
 */
using UnityEngine;
using UIBase.NComponent;

namespace NGameProcess.NField.NHandler.NControl.NEventDuty
{
	public class Close : NBase.NObject.IHandler
	{
		public Close() {}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}

		public void OnUp()
		{
			NGameProcess.NField.NFunction.EventDuty.Close();
		}
	}
}
