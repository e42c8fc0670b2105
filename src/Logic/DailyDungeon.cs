/*
 * Client-side state for a daily dungeon: a reward list and a timer window, each read from its own
 * message. RewardDeserialize replaces the whole list from a count followed by that many four-int
 * records. Deserialize reads the timer flag and the start and end times. Clear empties only the
 * rewards; the timer fields keep their values.
 */
using System;
using System.Collections.Generic;
using Swift.Infra;
using Swift.Infra.IO;

namespace Logic
{
   
    namespace NFeature
    {
        namespace NProperty
        {
            namespace NThemaDungeon
            {
                public class DailyDungeon
                {
                    public class Reward
                    {
                        public int rewardType;
                        public int rewardValue;
                        public int rewardItemIndex;
                        public int rewardItemPeriodIndex;       /// 보상아이템일경우
                    }

                    /// <summary>
                    /// Filled by Deserialize together with StartTime and EndTime; until then both
                    /// times hold DateTime.MinValue, the value of new DateTime().
                    /// </summary>
                    public bool ActiveTimer = false;
                    public DateTime StartTime = new DateTime();
                    public DateTime EndTime = new DateTime();
                    
                    List<Reward> rewardList = new List<Reward>();
                    public List<Reward> RewardList
                    {
                        get { return rewardList; }
                    }
                    public void Clear()
                    {
                        rewardList.Clear();
                    }

                    public void RewardDeserialize(AReader reader)
                    {
                        bool IS_NEED_DRAIN = true;
                        // The list is cleared first, so a second call replaces the rewards rather
                        // than appending to them. A count of zero or less leaves the list empty.
                        this.rewardList.Clear();

                        bool is_need_drain;
                        is_need_drain = reader.Read(out int rewardSize);
                        for (int i = 0; i < rewardSize; ++i)
                        {
                            // The wire order is type, item index, value, period index, which
                            // differs from the field order in Reward; keep this read order in step
                            // with the sender.
                            is_need_drain = reader.Read(out int rewardType);
                            is_need_drain = reader.Read(out int rewardItemIndex);
                            is_need_drain = reader.Read(out int rewardValue);
                            is_need_drain = reader.Read(out int rewardItemPeriodIndex);

                            Reward reward = new Reward();
                            reward.rewardType             = rewardType;
                            reward.rewardItemIndex        = rewardItemIndex;
                            reward.rewardValue            = rewardValue;
                            reward.rewardItemPeriodIndex  = rewardItemPeriodIndex;

                            rewardList.Add(reward);
                        }
                        // Only the last Read's result reaches this assert. When the count is zero
                        // or less, that is the result of reading the count itself.
                        Trace.Assert(IS_NEED_DRAIN == is_need_drain);
                    }

                    public void Deserialize(AReader reader)
                    {
                        bool IS_NEED_DRAIN = true;
                        bool is_need_drain;
                        is_need_drain = reader.Read(out ActiveTimer);
                        is_need_drain = reader.Read(out StartTime);
                        is_need_drain = reader.Read(out EndTime);
                        Trace.Assert(IS_NEED_DRAIN == is_need_drain);
                    }
                }
            } // namespace NThemaDungeon
        } // namespace NProperty
    } // namespace NFeature
} // namespace Logic
