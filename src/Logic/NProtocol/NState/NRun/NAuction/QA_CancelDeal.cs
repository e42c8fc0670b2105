/*
 * Handles the reply to cancelling an auction sale. On failure it closes the cancel popup, reports
 * the error and returns. On success it reads the auction number and then an item. It removes that
 * item's entry from the user's sell tree, which is keyed by item number, and raises OnCancelDeal.
 */
using Swift.Infra.IO;
using Swift.Infra.Network.Packet;
using NFeatureItem = Logic.NFeature.Item;

namespace Logic.NProtocol.NState.NRun.NAuction
{
    public class QA_CancelDeal : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Auction.QA_CancelDeal; } }

        public void Execute(Reader reader)
        {
            const bool tr = true;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                {
                    Logic.NEvent.Static.GameAuction.OnCloseTradeCancelPopup();
                    Logic.NEvent.Static.GameAuction.OnError(ack.Error);
                    if (ack.Error == 268644646u)
                    {
                        Logic.NEvent.Static.GameAuction.OnNotUseAuction();
                    }
                    return;
                }

                long auctionNo;
                bool r = reader.Read(out auctionNo);
                Swift.Infra.Trace.Assert(tr == r);

                NFeatureItem item = new NFeatureItem((AReader)reader);

                // auctionItem stays null when the item number is not in the sell tree, and
                // OnCancelDeal still fires with null.
                NFeature.NProperty.Auction.AuctionItem auctionItem = null;
                if(Logic.Static.Entity.User.Auction.TradeSellItemTree.TryGetValue((long)item.Base.ItemNo, out auctionItem))
                {
                    Logic.Static.Entity.User.Auction.TradeSellItemTree.Remove((long)item.Base.ItemNo);
                }
                
                Logic.NEvent.Static.GameAuction.OnCancelDeal(auctionItem, auctionNo);
            }
        }
    }
}
