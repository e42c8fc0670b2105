/*
 * Handles the reply to a storage expansion ticket. On success it reads a ushort storage table
 * index and switches the user's storage to that flyweight. It takes the bonus size from the
 * flyweight's ExpandedSlot, then raises a message event and an expansion event carrying the old
 * and new flyweights.
 */
using Swift.Infra;

namespace Logic.NProtocol.NState.NRun.NItem
{
    internal class QA_UseExpandStorageTicket : IPacket
    {
        public QA_UseExpandStorageTicket() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseExpandStorageTicket; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    return;
                }

                ushort index;
                if_bool_out = reader.Read(out index);
                Trace.Assert(if_true == if_bool_out);

                // The table row is resolved before the old flyweight is saved. A missing row trips
                // the assert.
                Logic.NTable.NFlyweight.NStorage.Storage.Flyweight flyweight = Logic.NTable.NFlyweight.NStorage.Storage.Static.Instance.Container.SearchIndex(index);
                Trace.Assert(null != flyweight);

                Logic.NTable.NFlyweight.NStorage.Storage.Flyweight old = Logic.Static.Entity.User.Storage.Flyweight;
                Logic.Static.Entity.User.Storage.SetFlyweight(flyweight);
                // Unlike the bag handler, no size travels on the wire here; the bonus size is
                // taken from the table row and cast to ushort.
                Logic.Static.Entity.User.Storage.SetBonusSize((ushort)flyweight.ExpandedSlot.Value);

                Logic.NEvent.Static.GameItem.OnUseExpandStorageTicketMessage();
                Logic.NEvent.Static.GameItem.OnExpandStorage(old, flyweight);
            }
        }
    }
}
