/*
 * Handles the reply to opening the auction. On success, the auction table is deserialized from the
 * rest of the packet and OnAuctionOpen fires. On failure, nothing more is read.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NAuction
{
    public class QA_AuctionOpen : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Auction.QA_AuctionOpen; } }

        public void Execute(Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                {
                    // Only error 268644646 raises OnNotUseAuction. Any other error returns without
                    // an event.
                    if (ack.Error == 268644646u)
                    {
                        Logic.NEvent.Static.GameAuction.OnNotUseAuction();
                    }
                    return;
                }

                NTable.NDynamic.Auction.Deserialize(reader);
                Logic.NEvent.Static.GameAuction.OnAuctionOpen();          
            }
        }
    }
}
