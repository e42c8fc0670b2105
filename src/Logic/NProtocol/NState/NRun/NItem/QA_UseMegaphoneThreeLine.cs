/*
 * Reports failures for the three-line megaphone: a failed ack raises the shared megaphone fail
 * event with its error, and success is not handled here.
 */
using Swift.Infra;


namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_UseMegaphoneThreeLine : IPacket
    {
        public QA_UseMegaphoneThreeLine() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseMegaphoneThreeLine; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    // The same shared fail event is raised as in the other megaphone handlers,
                    // carrying the ack's error value.
                    Logic.NEvent.Static.GameItem.OnMegaphoneInFail(ack.Error);
                    return;
                }
            }
        }
    }
}
