/*
 * Event strategy whose panel is updated and closed through CombinedDuty, and whose reward flag and
 * menu visibility come from the account's event duty tasks. Both checks walk the task tree, skip
 * null tasks, tasks without table data and tasks of type 17, and consider only tasks inside their
 * start-to-end window that are marked for the event tab.
 */
namespace NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.NEvent
{
	public class EventDuty : IStrategy
	{
		public EventDuty()
		{
		}

		public int EType
		{
			get
			{
				return 8;
			}
		}

		public string TitleLanguageCode
		{
			get
			{
				return "에반 온라인 연동";
			}
		}

		public void Initialize()
		{
		}

		public void Release()
		{
		}

		public void Show()
		{
			CombinedDuty.UpdateEventDuty();
		}

		public void Hide()
		{
			CombinedDuty.CloseEventDuty();
		}

		public bool CheckReward()
		{
			System.DateTime currentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			foreach (System.Collections.Generic.KeyValuePair<int, Logic.NFeature.NProperty.EventDuty.Task> item_pair in Logic.Static.Entity.Account.EventDuty.TaskTree)
			{
				Logic.NFeature.NProperty.EventDuty.Task timeDutyTask = item_pair.Value;
				if (timeDutyTask == null)
				{
					continue;
				}
				Logic.NTable.NDynamic.EventDuty flyweight = timeDutyTask.Flyweight;
				if (flyweight == null || flyweight.Type == 17)
				{
					continue;
				}
				// Start and end are inclusive: a task whose EndTime equals the current time is
				// still inside its window.
				if (currentTime < flyweight.StartTime || currentTime > flyweight.EndTime)
				{
				}
				else if (!flyweight.IsEventTab)
				{
				}
				else if (timeDutyTask.Received)
				{
				}
				else if (timeDutyTask.Count >= timeDutyTask.Flyweight.TargetCount)
				{
					// The first unclaimed task that has reached its target, such as Count 5 with
					// TargetCount 5, is enough to flag a reward.
					return true;
				}
			}
			return false;
		}

		public bool HideMenu()
		{
			System.DateTime currentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
			int activeCount = 0;
			foreach (System.Collections.Generic.KeyValuePair<int, Logic.NFeature.NProperty.EventDuty.Task> item_pair in Logic.Static.Entity.Account.EventDuty.TaskTree)
			{
				Logic.NFeature.NProperty.EventDuty.Task timeDutyTask = item_pair.Value;
				if (timeDutyTask == null)
				{
					continue;
				}
				Logic.NTable.NDynamic.EventDuty flyweight = timeDutyTask.Flyweight;
				if (flyweight == null || flyweight.Type == 17)
				{
					continue;
				}
				if (currentTime < flyweight.StartTime || currentTime > flyweight.EndTime)
				{
				}
				else if (!flyweight.IsEventTab)
				{
				}
				else
				{
					// Claimed tasks are counted too, so the menu stays visible while any
					// qualifying task is in its window even when all its rewards are received.
					activeCount++;
				}
			}
			if (activeCount > 0)
			{
				return false;
			}
			return true;
		}
	}
}
