/*
 * Handles the reply to a ticket item: on success it reads an int ticket type and an int value, and
 * raises the ticket event with the type cast to ETicketType.
 */
using NGameProcess.NField.NFunction.NUI;


namespace Logic.NProtocol.NState.NRun.NItem
{
    using Swift.Infra;

    class QA_UseTicket : IPacket
    {
        public QA_UseTicket() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseTicket; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_bool_out;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    return;
                }

                // Read results go into if_bool_out but are not asserted here, unlike in most
                // sibling handlers.
                int type; if_bool_out = reader.Read(out type);
                int value; if_bool_out = reader.Read(out value);
                // The raw int is cast to ETicketType without range checking, so any value the
                // server sends is passed on.
                Logic.NEvent.Static.GameItem.OnUseTicket((Logic.NTable.NFlyweight.NItem.Item.BinaryTicket.ETicketType)type, value);
            }
        }
    }
}
