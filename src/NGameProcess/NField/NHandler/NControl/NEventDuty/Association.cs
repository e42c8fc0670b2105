/*
 * Opens the association popup from the event duty screen on release. Press, long press and hover
 * do nothing.
 */
using UnityEngine;
using NGameProcess.NField.NFunction;


namespace NGameProcess.NField.NHandler.NControl.NEventDuty
{
	public class Association : NBase.NObject.IHandler
	{
		public Association() {}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}

		public void OnUp()
		{
			NGameProcess.NField.NFunction.AssociationPopup.Open();
		}
	}
}
