/*
 * Toggles the duty alarm panel on release. It does nothing unless event duties exist or the
 * combined duty menu is visible. When opening, it also needs at least one duty or event duty, and
 * it refreshes the panel contents after activating it. Closing only deactivates the panel.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
	public class DutyAlarmActive : IHandler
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
			bool raise = false;
			if (field.MainInterface.EventDutyTree.Count > 0)
				raise = true;
			else
				raise = CombinedDuty.IsMenuVisibleCombinedDuty();

			if (false == raise)
				return;

			var dutyAlarm = field.MainInterface.Control.DutyAlarm;
			if (false == dutyAlarm.Active)
			{
				var eventDutyTree = field.MainInterface.EventDutyTree;
				var dutyTree = field.MainInterface.DutyTree;
				if (0 == dutyTree.Count && 0 == eventDutyTree.Count)
				{
					return;
				}

				dutyAlarm.SetActive(true);
				NGameProcess.NField.NFunction.NUI.MainInterface.UpdateDutyAlarm();
			}
			else
			{
				dutyAlarm.SetActive(false);
			}
		}
	}
}
