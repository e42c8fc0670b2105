/*
 * Reports a crystal item purchase answer through the buy event: false with the ack error code on
 * failure, or true with error 0 on success.
 */
namespace Logic.NProtocol.NState.NRun.NStore
{
    public class QA_CrystalItemBuy : IPacket
    {
        public QA_CrystalItemBuy() { }

        public uint Code { get { return (uint)NCode.Game.Store.QA_CrystalItemBuy; } }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (var ack = new Code.Ack(reader))
            {
                if (ack.Success == false)
                {
                    Logic.NEvent.Static.GameStore.OnCrystalItemBuy(false, ack.Error);
                    return;
                }
                Logic.NEvent.Static.GameStore.OnCrystalItemBuy(true, 0);
            }
        }
    }
}
