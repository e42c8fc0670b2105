/*
 * Handles the reply to a direct upgrade item. On failure it raises the fail event. On success it
 * reads one int target upgrade level and passes it to the success event, without touching any item
 * state here.
 */
using Swift.Infra;

namespace Logic.NProtocol.NState.NRun.NItem
{
    internal class QA_UseDirectUpgrade : IPacket
    {
        public QA_UseDirectUpgrade() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseDirectUpgrade; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    Logic.NEvent.Static.GameItem.OnDirectUpgradeItemFail();
                    return;
                }

                // This is the only payload field. Item changes are left to whatever handles the
                // event.
                int targetUpgradeLevel; // direct tool안 도착점.

                if_bool_out = reader.Read(out targetUpgradeLevel); 
                Trace.Assert(if_true == if_bool_out);

                Logic.NEvent.Static.GameItem.OnDirectUpgradeItem(targetUpgradeLevel);
            }
        }
    }
}
