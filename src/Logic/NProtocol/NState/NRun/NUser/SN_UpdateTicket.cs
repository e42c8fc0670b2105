/*
 * Applies a server ticket update. It reads a ticket index and a count, adds a new TicketData entry
 * when the index is not yet in TicketTree, and otherwise overwrites the stored count. The received
 * count replaces the old one, so an entry at 7 that receives 2 ends at 2.
 */
namespace Logic.NProtocol.NState.NRun.NUser
{
    using Logic.NFeature.NProperty;
    using Swift.Infra.Network.Packet;

    internal class SN_UpdateTicket : IPacket
    {
        public uint Code
        {
            get
            {
                return Logic.NProtocol.NCode.Game.User.SN_UpdateTicket;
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

            // 없으면
            if (false == find)
            {
                // The new entry's type is set from the index, the same value used as its key in
                // the tree.
                data = new Ticket.TicketData();
                data.type = ticketIndex;
                data.count = ticketCount;

                Logic.Static.Entity.User.Ticket.TicketTree.Add(ticketIndex, data);
                return;
            }

            // 갱신
            data.count = ticketCount;
        }
    }
}
