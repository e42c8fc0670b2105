/*
 * Lobby-side IGameDuty implementation in which every method has an empty body. Inserts and
 * removals of tasks and history entries, progress updates, rewards, reward failures, event-duty
 * changes and festival rewards are accepted without any lobby effect.
 */
namespace NGameProcess
{
    namespace NLobby
    {
        namespace NHandler
        {
            namespace NSwift
            {
                class GameDuty : Logic.NEvent.IGameDuty
                {
                    public GameDuty()
                    {
                    }

                    /// <summary>
                    /// Insert and Remove identify tasks in different ways, one by flyweight and the
                    /// other by duty index. Neither is tracked here.
                    /// </summary>
                    public void Insert( Logic.NTable.NFlyweight.NDuty.Task.Flyweight taskFlyweight )
                    {
                    }

                    public void Remove( int dutyIndex )
                    {
                    }

                    public void InsertHistory( Logic.NTable.NFlyweight.NDuty.Task.Flyweight flyweight )
                    {
                    }

                    public void RemoveHistory( int dutyIndex )
                    {
                    }

                    public void OnUpdate( Logic.NFeature.NProperty.Duty.Task task, bool isAchieve )
                    {
                    }

                    /// <summary>
                    /// Neither the task flyweight nor the reward flyweight is read, so no reward is
                    /// shown.
                    /// </summary>
                    public void OnReward( Logic.NTable.NFlyweight.NDuty.Task.Flyweight flyweight, Logic.NTable.NFlyweight.NReward.Reward.Flyweight rewardFlyweight )
                    {
                    }

                    public void OnRewardFail()
                    {
                    }

                    public void OnEventReward(Logic.NFeature.NProperty.EventDuty.Task task)
                    {
                    }

                    /// <summary>
                    /// The error code is dropped without being logged or shown.
                    /// </summary>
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

					/// <summary>
					/// The festival index is ignored.
					/// </summary>
					public void OnFestivalReward(short festivalIndex)
					{
					}
				}
            }
        }
    }
}
