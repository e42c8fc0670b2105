/*
 * Handles the event-reward reply. On a successful ack the payload is deserialized into
 * Logic.Static.Entity.EventReward, an entity object rather than an NTable.NDynamic table; a
 * failure returns with no event.
 */
using Code = Logic.NProtocol.Code;
using Swift.Infra;
using Swift.Infra.Network;
using NFeature = Logic.NFeature;
using NTable = Logic.NTable;
using Logic.NFeature.NProperty;

namespace Logic.NProtocol.NState.NRun.NOperate
{
    //  =============================================================================
    /// <summary>
    /// [QA_ReadEventReward]
    /// </summary>
    //  =============================================================================
    public class QA_ReadEventReward : IPacket
    {
        //  =========================================================================
        public QA_ReadEventReward()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadEventReward; }
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                {
                    return;
                }

                // Nothing is signalled after this call; the only effect is that the entity is
                // refilled from the payload.
                Logic.Static.Entity.EventReward.Deserialize(reader);
            }
        }
        //  =========================================================================
    }
}
