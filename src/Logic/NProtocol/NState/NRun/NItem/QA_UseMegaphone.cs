/*
 * Reports megaphone failures: a failed ack raises the megaphone fail event with its error, and a
 * successful ack does nothing further.
 */
using Swift.Infra;


namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_UseMegaphone : IPacket
    {
        public QA_UseMegaphone() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseMegaphone; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    // ack.Error is passed through so listeners can tell failure causes apart. The
                    // same event is shared by the other megaphone variants.
                    Logic.NEvent.Static.GameItem.OnMegaphoneInFail(ack.Error);
                    return;
                }
            }
        }
    }
}
