/*
 * Handles a duty reward answer by reading a duty index and a reward index as shorts. Both are
 * resolved against the static Task and Reward tables, and GameDuty.OnReward receives the two
 * entries. A failed ack or an index missing from either table ends in GameDuty.OnRewardFail
 * instead, and no user state is changed on any path.
 */
#region

using Task = Logic.NTable.NFlyweight.NDuty.Task;
using Logic.NEvent;
using static Logic.NEvent.Static;
using Logic.NTable.NFlyweight.NReward;
using Logic.NTable.NFlyweight.NWorld;
using UnityEngine;
using Trace = Swift.Infra.Trace;

#endregion

namespace Logic.NProtocol.NState.NRun.NDuty
{
    internal class QA_Reward : IPacket
    {
        public QA_Reward()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Duty.QA_Reward; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool __assert = true;
            using (var ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    GameDuty.OnRewardFail();
                    return;
                }

                // Both indices are read before either lookup, so the payload is consumed in full
                // even when the duty lookup fails.
                bool __state = reader.Read(out short dutyIndex);

                Trace.Assert(__assert == __state);

                __state = reader.Read(out short rewardIndex);

                Trace.Assert(__assert == __state);

                // The duty index is resolved through Task's ParentContainer, while the reward
                // comes from Reward's Container. A null from either means that table has no such
                // index.
                Task.Flyweight task = Task.Static.Instance.ParentContainer.SearchIndex(dutyIndex);

                if (null == task)
                {
                    NSystem.Static.Trace.Fail("QA_Reward Wrong DutyIndex : " + dutyIndex);

                    GameDuty.OnRewardFail();
                    return;
                }

                Reward.Flyweight reward = Reward.Static.Instance.Container.SearchIndex(rewardIndex);

                if (null == reward)
                {
                    NSystem.Static.Trace.Fail("QA_Reward Wrong rewardIndex : " + rewardIndex);

                    GameDuty.OnRewardFail();
                    return;
                }

                GameDuty.OnReward(task, reward);
            }
        }
    }
}
