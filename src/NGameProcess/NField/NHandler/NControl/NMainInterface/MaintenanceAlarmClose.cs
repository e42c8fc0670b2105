/*
 * On release, closes the maintenance alarm on the main interface control. Down, hover and
 * long-press do nothing.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
	public class MaintenanceAlarmClose : IHandler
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
			var field = NGameObject.NObject.Static.Instance.Field;
			field.MainInterface.Control.MaintenanceAlarm.Close();
		}
	}
}
