/*
 * On release, closes the maintenance popup and then sends the CN_InspectAway message. The other
 * three input callbacks are empty.
 */
using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;

namespace NGameProcess.NField.NHandler.NControl.NMaintenancePopup
{
	public class ConfirmAway : IHandler
	{
		public ConfirmAway()
		{
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			NGameProcess.NField.NFunction.MaintenancePopup.Close();
			Logic.NPerform.NGame.NUser.CN_InspectAway.Send();
		}
	}
}
