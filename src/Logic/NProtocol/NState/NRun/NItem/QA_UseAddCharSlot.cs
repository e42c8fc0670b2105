/*
 * Raises the add-character-slot event when the server acknowledges success, and does nothing on
 * failure.
 */
using Swift.Infra;

namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_UseAddCharSlot : IPacket
    {
        public QA_UseAddCharSlot() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseAddCharSlot; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    return;
                }

                // The reply carries no payload beyond the ack, so the event takes no arguments.
                Logic.NEvent.Static.GameItem.OnUseAddCharSlot();
            }
        }
    }
}
