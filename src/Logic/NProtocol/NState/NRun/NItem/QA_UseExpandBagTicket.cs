/*
 * Handles the reply to a bag expansion ticket. On success it reads a ushort bag table index and an
 * int size. It switches the user's bag to the matching bag flyweight, stores the size, and raises
 * a message event and an expansion event. The expansion event receives the old flyweight, the new
 * flyweight and the size.
 */
using Swift.Infra;

namespace Logic.NProtocol.NState.NRun.NItem
{
    internal class QA_UseExpandBagTicket : IPacket
    {
        public QA_UseExpandBagTicket() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseExpandBagTicket; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    return;
                }

                System.UInt16 index;
                if_bool_out = reader.Read(out index);
                int size;
                if_bool_out = reader.Read(out size);

                Trace.Assert(if_true == if_bool_out);

                // The current flyweight is captured before SetFlyweight so that OnExpandBag can
                // receive both the previous and the new bag definitions.
                Logic.NTable.NFlyweight.NBag.Bag.Flyweight old = Logic.Static.Entity.User.Bag.Flyweight;
                // The index from the packet selects a row in the bag table. A missing row trips
                // the assert below.
                Logic.NTable.NFlyweight.NBag.Bag.Flyweight flyweight = Logic.NTable.NFlyweight.NBag.Bag.Static.Instance.Container.SearchIndex(index);
                Trace.Assert(null != flyweight);
                Logic.Static.Entity.User.Bag.SetFlyweight(flyweight);

                // The size comes from the packet, not from the flyweight, so the two are set
                // independently.
                Logic.Static.Entity.User.Bag.Size = size;

                Logic.NEvent.Static.GameItem.OnUseExpandBagTicketMessage();
                Logic.NEvent.Static.GameItem.OnExpandBag(old, flyweight, size);
            }
        }
    }
}
