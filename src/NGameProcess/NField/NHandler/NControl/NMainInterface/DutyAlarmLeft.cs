/*
 * Moves the duty alarm focus one step back through the combined list of event duties followed by
 * duties. From the first entry, it wraps to the last.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NUI;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
	public class DutyAlarmLeft : IHandler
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
            var mIndex = index - 1;
            // For example, with 2 event duties and 3 duties, FocusIndex 0 gives -1, which wraps to
            // 2 + 3 - 1 = 4.
            if (0 > mIndex)
                mIndex = eventDutyTree.Count + dutyTree.Count - 1;
            MainInterface.UpdateDutyAlarm(mIndex);
        }
	}
}
