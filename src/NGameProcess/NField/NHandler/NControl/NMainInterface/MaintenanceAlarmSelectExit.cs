/*
 * On release, closes the maintenance popup and then calls Application.Quit, the same steps as the
 * force-exit handler.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using UnityEngine;
using NGameProcess.NField.NFunction;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
	public class MaintenanceAlarmSelectExit : IHandler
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
