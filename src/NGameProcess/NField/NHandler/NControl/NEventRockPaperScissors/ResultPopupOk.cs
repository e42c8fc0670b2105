/*
 * Resets the rock-paper-scissors UI with true on release, the same call ResultPopupClose makes.
 * Unlike the hand buttons, it does not check that the event object exists.
 */
using UnityEngine;
using UIBase;
using NGameObject;
using UIBase.NComponent;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;

namespace NGameProcess.NField.NHandler.NControl.NEventRockPaperScissors
{
	public class ResultPopupOk : NBase.NObject.IHandler
	{
		public ResultPopupOk() {}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}

		public void OnUp()
		{
			NGameProcess.NField.NFunction.EventRockPaperScissors.ResetUI(true);
		}
	}
}
