/*
 * Handles the elixir use reply by reading only the ack. No state change or event follows on either
 * outcome.
 */
using Swift.Infra;

namespace Logic.NProtocol.NState.NRun.NItem
{
    internal class QA_UseElixir : IPacket
    {
        public QA_UseElixir() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseElixir; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                // A failed ack returns early. A successful ack then leaves the using block, so
                // both outcomes end the same way.
                if (!ack.Success)
                {
                    return;
                }
            }
        }
    }
}
