/*
 * Handles the reply to listing an item for sale. On failure it closes the sell popup and reports
 * the error, and two specific codes raise extra events. On success it reads these fields in order:
 * auction number, character number, sell state, price, standard-price value and creation time,
 * then an item. It builds an AuctionItem, stores it in the user's sell tree under the item number
 * and raises OnItemSalesRegistration.
 */
using static Logic.NFeature.NProperty.Auction;
using Swift.Infra.IO;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NAuction
{
    public class QA_ItemSalesRegistration : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Auction.QA_ItemSalesRegistration; } }

        public void Execute(Reader reader)
        {
            const bool tr = true;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                {
                    Logic.NEvent.Static.GameAuction.OnCloseSellInfoPopup();
                    Logic.NEvent.Static.GameAuction.OnError(ack.Error);
                    if (ack.Error == 268644646u)
                    {
                        Logic.NEvent.Static.GameAuction.OnNotUseAuction();
                    }

                    // This code raises OnAuctionUnable in addition to OnError.
                    if(ack.Error == 268644647u)
                    {
                        Logic.NEvent.Static.GameAuction.OnAuctionUnable();
                    }
                    return;
                }

                long AuctionNo;
                bool r = reader.Read(out AuctionNo);

                long charNo;
                r = reader.Read(out charNo);

                int auctionSellState;
                r = reader.Read(out auctionSellState);

                long SellPrice;
                r = reader.Read(out SellPrice);

                // useStandardPrice is read but not stored in the AuctionItem. It is only passed to
                // the event.
                long useStandardPrice;
                r = reader.Read(out useStandardPrice);

                System.DateTime dt;
                r = reader.Read(out dt);

                Swift.Infra.Trace.Assert(tr == r);

                NFeature.Item item = new NFeature.Item((AReader)reader);

                AuctionItem aitem = new AuctionItem();
                aitem.AuctionNo = AuctionNo;
                aitem.CharNo = charNo;
                aitem.Item = item;
                aitem.SellState = (ESellState)auctionSellState;
                aitem.SellPrice = SellPrice;
                aitem.CreateTime = dt;

                // Dictionary.Add throws if an entry for this item number already exists.
                Logic.Static.Entity.User.Auction.TradeSellItemTree.Add((long)item.Base.ItemNo, aitem);                
                Logic.NEvent.Static.GameAuction.OnItemSalesRegistration(aitem, useStandardPrice);    
            }
        }
    }
}
