/*
 * Records a ticket count. It reads a ticket index and a count, then either creates a TicketData
 * entry keyed by the index or writes the count into the existing entry. The count is an absolute
 * value, not a delta: an entry at 5 that receives 3 ends at 3.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Logic.NFeature.NProperty;
    using Swift.Infra.Network.Packet;

    internal class SN_InsertTicket : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_InsertTicket;
            }
        }

        public void Execute(Reader reader)
        {
            const bool primitive = true;
            bool readed;

            int ticketIndex;
            readed = reader.Read(out ticketIndex);

            int ticketCount;
            readed = reader.Read(out ticketCount);

            Swift.Infra.Trace.Assert(primitive == readed);

            Ticket.TicketData data;
            bool find = Logic.Static.Entity.User.Ticket.TicketTree.TryGetValue(ticketIndex, out data);

            if (false == find)
            {
                // A new entry stores the ticket index as its type as well as using it as the key.
                data = new Ticket.TicketData();
                data.type = ticketIndex;
                data.count = ticketCount;

                Logic.Static.Entity.User.Ticket.TicketTree.Add(ticketIndex, data);
                return;
            }

            data.count = ticketCount;
        }
    }
}
