using Swift.Infra;

namespace Logic.NProtocol.NState.NRun.NItem
{
    /// <summary>
    /// Handles the sell reply; it only forwards the sold item number to listeners and changes no
    /// bag state here.
    /// </summary>
    class QA_SellItem : IPacket
    {
        public QA_SellItem() { }

        public uint Code { get { return Logic.NProtocol.NCode.Game.Item.QA_SellItem; } }
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool if_true = true; bool if_bool_out;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (!ack.Success)
                {
                    return;
                }

                short itemNo;
                if_bool_out = reader.Read(out itemNo);
                Trace.Assert(if_true == if_bool_out);

                Logic.NEvent.Static.GameItem.OnSellItem(itemNo);
            }
        }
    }
}
