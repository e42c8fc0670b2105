/*
 * Handles a product-list purchase answer. A failed ack raises the buy-fail event with no details;
 * a success reads the product number and raises the buy event with it.
 */
namespace Logic.NProtocol.NState.NRun.NStore
{
    internal class QA_ProductListItemBuy : IPacket
    {
        public QA_ProductListItemBuy() { }

        public uint Code { get { return (uint)NCode.Game.Store.QA_ProductListItemBuy; } }

        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            bool T = true;

            using (var ack = new Code.Ack(reader))
            {
                if (ack.Success == false)
                {
                    Logic.NEvent.Static.GameStore.OnBuyItemFail();
                    return;
                }

                bool OK;

                int productNo;
                // This read happens only on success; the failure path returns before it.
                OK = reader.Read(out productNo);
                Swift.Infra.Trace.Assert(T == OK);

                Logic.NEvent.Static.GameStore.OnBuyItem(productNo);
            }
        }
    }
}
