/*
 * Handles the reply to a jewel transform. On success it reads the item number, fetches that item
 * from the bag, and raises the transform result event with it. On failure nothing happens.
 */
using Swift.Infra;

namespace Logic.NProtocol.NState.NRun.NItem
{
    class QA_UseJewelTransform : IPacket
    {
        public QA_UseJewelTransform() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_UseJewelTransform; } }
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
                Logic.NEvent.Static.GameItem.OnJewelTransformResult(item);
            }
        }
    }
}
