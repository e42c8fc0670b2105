/*
 * On release, opens the combined duty popup for the focused duty alarm entry once that entry's
 * progress has reached its target. FocusIndex counts event duties first. Indices below
 * EventDutyTree.Count look up an event duty; larger indices look up a duty at the index minus that
 * count.
 */
using UIBase.NComponent;
using NBase.NObject;
using NGameObject.NControl;
using NGameObject.NObject;
using NGameProcess.NField.NFunction;
namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
	public class DutyAlarmReward : IHandler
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
            var index = field.MainInterface.Control.DutyAlarm.FocusIndex;
            var eventDutyTree = field.MainInterface.EventDutyTree;
            if(index < eventDutyTree.Count)
            {
                Logic.NFeature.NProperty.EventDuty.Task eventDutyTask;
                var eventResult = eventDutyTree.TryGetValue(index, out eventDutyTask);
                if (false == eventResult)
                    return;

                var eventProgress = eventDutyTask.Count;
                var eventMax = eventDutyTask.Flyweight.TargetCount;
                // An event duty whose Count is below its flyweight's TargetCount is not complete,
                // so the handler returns without opening anything.
                if (eventProgress < eventMax)
                    return;
                CombinedDuty.Open(CombinedDutyPopup.TaskType.Event, CombinedDutyPopup.EEventType.None);
            }
            
            var DutyTree = field.MainInterface.DutyTree;
            Logic.NFeature.NProperty.Duty.Task DutyTask;
            // For example, with 2 event duties, FocusIndex 3 looks up duty key 3 - 2 = 1.
            var result = DutyTree.TryGetValue(index - eventDutyTree.Count, out DutyTask);
            if (false == result)
                return;

            var progress = DutyTask.PassiveCount;
            var max = DutyTask.TaskFlyweight.Passive.Count.Value;
            // The duty is complete when PassiveCount reaches the task flyweight's passive count.
            // Below that value, nothing opens.
            if (progress < max)
                return;
            CombinedDuty.Open(CombinedDutyPopup.TaskType.Duty, CombinedDutyPopup.EEventType.None);
		}
	}
}
