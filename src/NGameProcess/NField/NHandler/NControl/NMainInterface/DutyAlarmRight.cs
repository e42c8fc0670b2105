/*
 * Moves the duty alarm focus one step forward through event duties and then duties, wrapping past
 * the last entry to 0. It then redraws the alarm at the new index.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
using NGameObject.NControl;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
	public class DutyAlarmRight : IHandler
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
            var eventDutyTree = field.MainInterface.EventDutyTree;
            var dutyTree = field.MainInterface.DutyTree;
            var index = field.MainInterface.Control.DutyAlarm.FocusIndex;
            var mIndex = index + 1;
            // For example, 2 event duties and 3 duties give 5 entries. FocusIndex 4 becomes 5,
            // which is not below 5, so it wraps to 0.
            if (eventDutyTree.Count + dutyTree.Count <= mIndex)
                mIndex = 0;
            NGameProcess.NField.NFunction.NUI.MainInterface.UpdateDutyAlarm(mIndex);
        }
	}
}
