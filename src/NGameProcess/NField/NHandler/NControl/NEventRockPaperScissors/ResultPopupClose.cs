/*
 * Closes the rock-paper-scissors result popup by resetting the event UI with true. ResultPopupOk
 * makes the same call, so both buttons end the same way.
 */
using UnityEngine;
using UIBase.NComponent;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NEventRockPaperScissors
{
	public class ResultPopupClose : NBase.NObject.IHandler
	{
		public ResultPopupClose() {}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}

		public void OnUp()
		{
			NGameProcess.NField.NFunction.EventRockPaperScissors.ResetUI(true);
		}
	}
}
