/*
 * Handles the reply to a jewel combine. On success it reads the resulting item number and a bool
 * flag, fetches that item from the bag and raises the combine result event with both. On failure
 * nothing happens.
 */
using Swift.Infra;

namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_UseJewelCombine : IPacket
    {
        public QA_UseJewelCombine() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseJewelCombine; } }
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

                bool firstResult;
                if_bool_out = reader.Read(out firstResult);
                Trace.Assert(if_true == if_bool_out);
                // The item is fetched with Bag.GetItem only. Unlike the equip handlers, there is
                // no lookup in the equipped slots.
                Logic.NFeature.Item item = Logic.Static.Entity.User.Bag.GetItem(number);
                Logic.NEvent.Static.GameItem.OnJewelCombineResult(item, firstResult);
            }
        }
    }
}
