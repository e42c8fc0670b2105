/*
 * Shows the rock-paper-scissors ticket info through SetTicketInfo on release. As with the other
 * event buttons, nothing happens when the field has no event object.
 */
using UnityEngine;
using UIBase.NComponent;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;


namespace NGameProcess.NField.NHandler.NControl.NEventRockPaperScissors
{
	public class TicketInfoSelect : NBase.NObject.IHandler
	{
		public TicketInfoSelect() {}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.EventRockPaperScissors == null)
			{
				return;
			}
			NGameProcess.NField.NFunction.EventRockPaperScissors.SetTicketInfo();
		}
	}
}
