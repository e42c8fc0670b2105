/*
 * Handles the reply to collecting sale proceeds. On failure it closes the sold-out popup and
 * reports the error. On success it reads a ushort, a character number, an auction number and the
 * gold received. It then removes the sell-tree entry found under charNo and raises OnReceiveMoney
 * with that entry, or with null if no entry matched.
 */
using static Logic.NFeature.NProperty.Auction;
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NAuction
{
    public class QA_ReceiveMoney : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Auction.QA_ReceiveMoney; } }

        public void Execute(Reader reader)
        {
            const bool tr = true;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                {
                    Logic.NEvent.Static.GameAuction.OnCloseSoldOutPopup();
                    Logic.NEvent.Static.GameAuction.OnError(ack.Error);
                    if (ack.Error == 268644646u)
                    {
                        Logic.NEvent.Static.GameAuction.OnNotUseAuction();
                    }
                    return;
                }

                // swRet and auctionNo are read to move through the stream but are not used
                // afterwards.
                ushort swRet;
                bool r = reader.Read(out swRet);

                long charNo;
                r = reader.Read(out charNo);

                long auctionNo;
                r = reader.Read(out auctionNo);

                long receiveGold;
                r = reader.Read(out receiveGold);

                Swift.Infra.Trace.Assert(tr == r);

                AuctionItem auctionItem = null;
                if(Logic.Static.Entity.User.Auction.TradeSellItemTree.TryGetValue(charNo, out auctionItem))
                {
                    Logic.Static.Entity.User.Auction.TradeSellItemTree.Remove(charNo);
                }

                // receiveGold is passed on exactly as read, and no stored balance is changed here.
                Logic.NEvent.Static.GameAuction.OnReceiveMoney(auctionItem, receiveGold);
            }           
        }
    }
}
