/*
 * Handles the reply to opening a random box. On failure it raises the fail event. On success it
 * reads the box item number, the box's bag number, the obtained item number, a table number and a
 * special point value. It then looks up the box in the bag and the obtained item's table
 * flyweight, updates the account's special point when that value is positive, and raises the event
 * with all of them.
 */
namespace Logic.NProtocol.NState.NRun.NItem
{
    using Swift.Infra;

    class QA_UseRandomBox : IPacket
    {
        public QA_UseRandomBox() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseRandomBox; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    Logic.NEvent.Static.GameItem.OnUseRandomBoxFail();

                    return;
                }

                int boxItemNo;
                if_bool_out = reader.Read(out boxItemNo);
                Trace.Assert(if_true == if_bool_out);

                ulong boxNumber;
                if_bool_out = reader.Read(out boxNumber);
                Trace.Assert(if_true == if_bool_out);

                int itemNo;
                if_bool_out = reader.Read(out itemNo);
                Trace.Assert(if_true == if_bool_out);

                int tableNumber;
                if_bool_out = reader.Read(out tableNumber);
                Trace.Assert(if_true == if_bool_out);

                int specialPoint;
                if_bool_out = reader.Read(out specialPoint);
                Trace.Assert(if_true == if_bool_out);

                Logic.NFeature.Item item = null;
                // A box number that is not in the bag leaves item null, and the event receives it
                // as null.
                Logic.Static.Entity.User.Bag.ItemTree.TryGetValue(boxNumber, out item);

                // The obtained item is resolved only as a table flyweight, and no bag entry is
                // created here.
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemNo);

                // The special point is stored only when it is above zero. For example, 0 or -1
                // leaves the account's value unchanged, though the event still receives the value.
                if (0 < specialPoint)
                {
                    Logic.Static.Entity.Account.SetSpecialPoint(boxItemNo, specialPoint);
                }

                Logic.NEvent.Static.GameItem.OnUseRandomBox(boxItemNo, item, flyweight, tableNumber, specialPoint);
            }
        }
    }
}
