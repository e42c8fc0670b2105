/*
 * Answers a one-more-reward request. A failed ack raises GameElite.OnOneMoreRewardFail. On success
 * it reads a schedule time in seconds and starts the reward with that time in milliseconds.
 */
#region

using Logic.NEvent;
using static Logic.NEvent.Static;
using Logic.NPerform.NGame.NWorld;
using Logic.NTable.NDynamic;
using Swift.Infra.Clock;
using Trace = Swift.Infra.Trace;

#endregion

namespace Logic.NProtocol.NState.NRun.NElite
{
    internal class QA_OneMoreReward : IPacket
    {
        public QA_OneMoreReward()
        {
        }

        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Elite.QA_OneMoreReward; }
        }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool __assert = true;
            using (var ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    GameElite.OnOneMoreRewardFail();
                    return;
                }

                bool __state = reader.Read(out int scheduleTime);

                Trace.Assert(__assert == __state);

                // Converts seconds to milliseconds, so 30 becomes 30000. The multiply is done in
                // int before the uint cast, so in an unchecked context a value above int.MaxValue
                // / 1000 wraps, and a negative one becomes a large uint.
                var time = (uint) (scheduleTime * 1000);

                GameElite.OnOneMoreRewardStart(time);
            }
        }
    }
}
