/*
 * Handles the reply to a pet period extension. On success it reads an item number, fetches that
 * item from the bag, lets the item's Period deserialize its new data from the remaining payload,
 * and raises the extension event with the item.
 */
using Logic.NTable.NFlyweight.NBag;

using Swift.Infra;

namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_UsePetPeriodExtension : IPacket
    {
        public QA_UsePetPeriodExtension() { }

        /// <summary>
        /// Unlike the other handlers, this one returns a literal code instead of an entry from
        /// NCode.Game.Item.
        /// </summary>
        public uint Code { get { return 0x10030853; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    return;
                }
                
                ulong number; 
                if_bool_out = reader.Read(out number);
                Trace.Assert(if_true == if_bool_out);

                Logic.NFeature.Item item = Logic.Static.Entity.User.Bag.GetItem(number);

                // Period.Deserialize continues from the same reader position, right after the item
                // number.
                item.Period.Deserialize(reader);

                Logic.NEvent.Static.GameItem.OnPetPeriodExtension(item);
            }
        }
    }
}
