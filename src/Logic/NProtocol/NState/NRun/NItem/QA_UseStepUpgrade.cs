/*
 * Handles the reply to a step upgrade item: on success it reads one int target upgrade level and
 * passes it to the step upgrade event, and on failure nothing happens.
 */
using Swift.Infra;

namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_UseStepUpgrade : IPacket
    {
        public QA_UseStepUpgrade() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseStepUpgrade; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    return;
                }

                int targetUpgradeLevel; // 최종 upgrade level.
                if_bool_out = reader.Read(out targetUpgradeLevel); 
                Trace.Assert(if_true == if_bool_out);

                // No item state changes here. The level goes straight to the event.
                Logic.NEvent.Static.GameItem.OnStepUpgradeItem(targetUpgradeLevel);
            }
        }
    }
}
