/*
 * On release, closes the maintenance popup and then quits through Unity's Application.Quit, which
 * the editor ignores. The other three input callbacks are empty.
 */
using NBase.NObject;

using NGameProcess.NField.NFunction.NUI;

using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMaintenancePopup
{
	public class ConfirmExit : IHandler
	{
		public ConfirmExit()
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

			Application.Quit();
		}
	}
}
