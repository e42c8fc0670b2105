/*
 * On release, sends CN_InspectAway with no arguments. The handler holds no state and ignores the
 * other events.
 */
using UIBase.NComponent;
using NBase.NObject;
using Logic.NPerform.NGame.NUser;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
	public class MaintenanceAlarmForceConfirm : IHandler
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
			CN_InspectAway.Send();
		}
	}
}
