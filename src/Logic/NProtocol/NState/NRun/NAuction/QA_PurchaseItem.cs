/*
 * Handles the purchase reply, whose code is written as a number here and not taken from the
 * Game.Auction constants. On failure it closes the buy popup and reports the error. On success it
 * reads the bought item and passes it to OnPurchaseItem.
 */
using Swift.Infra.IO;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NAuction
{
    public class QA_PurchaseItem : IPacket
    {
        public uint Code { get { return 268636420u; } }

        public void Execute(Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                {
                    Logic.NEvent.Static.GameAuction.OnCloseBuyItemPopup();
                    Logic.NEvent.Static.GameAuction.OnError(ack.Error);
                    if (ack.Error == 268644646u)
                    {
                        Logic.NEvent.Static.GameAuction.OnNotUseAuction();
                    }
                    return;
                }

                // No user auction state changes here. Only the event carries the item.
                NFeature.Item item = new NFeature.Item((AReader)reader);
                Logic.NEvent.Static.GameAuction.OnPurchaseItem(item);       
            }        
		}
	}
}
