/*
 * Notice that an auction listing sold. It reads the auction number, asserts that the read
 * succeeded and raises OnAuctionItemSoldOut without touching the sell tree.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NAuction
{
    public class SN_AuctionItemSoldOut : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Auction.SN_AuctionItemSoldOut; } }

        public void Execute(Reader reader)
        {
            const bool tr = true;
            long auctionNo;
            bool r = reader.Read(out auctionNo);
            Swift.Infra.Trace.Assert(tr == r);
            Logic.NEvent.Static.GameAuction.OnAuctionItemSoldOut(auctionNo);
        }
    }
}
