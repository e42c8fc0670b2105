/*
 * On release, closes the maintenance popup first and then quits the application through Unity's
 * Application.Quit.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using UnityEngine;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
	public class MaintenanceAlarmForceExit : IHandler
	{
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
