/*
 * Handles the reply to a search for sell-item details. On failure it reports the error and checks
 * one specific code. On success the user's auction entity deserializes the detail from the packet,
 * then OnSearchSellItemDetail fires without data of its own.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NAuction
{
    public class QA_SearchSellItemDetail : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Auction.QA_SearchSellItemDetail; } }

        public void Execute(Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                {
                    Logic.NEvent.Static.GameAuction.OnError(ack.Error);
                    if (ack.Error == 268644646u)
                    {
                        Logic.NEvent.Static.GameAuction.OnNotUseAuction();
                    }
                    return;
                }

                Logic.Static.Entity.User.Auction.SellItemDetailDeserialize(reader);
                Logic.NEvent.Static.GameAuction.OnSearchSellItemDetail();
            }
        }
    }
}
