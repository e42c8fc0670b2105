/*
 * Handles the fever buff potion reply by reading only the ack. No state change or event follows on
 * either outcome.
 */
using Swift.Infra;


namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_UseFeverBuffPotion : IPacket
    {
        public QA_UseFeverBuffPotion() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseFeverBuffPotion; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                // Failure returns early and success falls through to the end, so both outcomes
                // behave the same.
                if (!ack.Success)
                {
                    return;
                }
            }
        }
    }
}
