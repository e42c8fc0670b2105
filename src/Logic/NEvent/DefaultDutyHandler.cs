/*
 * Supplies a do-nothing implementation of IGameDuty: every method body is empty, so duty events
 * passed to it have no effect. NEvent.Static assigns it as the initial GameDuty, so calls made
 * before a real handler is set neither fail nor do anything.
 */
namespace Logic.NEvent
{
	public class DefaultDutyHandler : IGameDuty
	{
		public void Insert(Logic.NTable.NFlyweight.NDuty.Task.Flyweight taskFlyweight)
		{
		}

		public void Remove(int dutyIndex)
		{
		}

		public void InsertHistory(Logic.NTable.NFlyweight.NDuty.Task.Flyweight flyweight)
		{
		}

		public void RemoveHistory(int dutyIndex)
		{
		}

		public void OnUpdate(Logic.NFeature.NProperty.Duty.Task task, bool isAchieve)
		{
		}

		public void OnReward(Logic.NTable.NFlyweight.NDuty.Task.Flyweight flyweight, Logic.NTable.NFlyweight.NReward.Reward.Flyweight rewardFlyweight)
		{
		}

		public void OnRewardFail()
		{
		}

		public void OnEventReward(Logic.NFeature.NProperty.EventDuty.Task task)
		{
		}

		public void OnEventRewardFail(uint ErrorCode)
		{
		}

		public void OnEventUpdate(Logic.NFeature.NProperty.EventDuty.Task task)
		{
		}

		public void OnEventInsert(Logic.NFeature.NProperty.EventDuty.Task task)
		{
		}

		public void OnEventRemove(Logic.NFeature.NProperty.EventDuty.Task task)
		{
		}

		public void OnFestivalReward(short festivalIndex)
		{
		}
	}
}
