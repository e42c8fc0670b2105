/*
 * Handles the reply to a trade-item search. After a successful Ack, a bool flag says whether any
 * result data follows.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NAuction
{
    public class QA_SearchTradeItem : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Auction.QA_SearchTradeItem; } }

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

                // When the flag is true, nothing is deserialized, so the auction entity keeps
                // whatever it held before. OnSearchTradeItem still fires.
                bool isEmpty = false;
                bool r = reader.Read(out isEmpty);
                if (false == isEmpty)
                {
                    Logic.Static.Entity.User.Auction.TradeItemDeserialize(reader);
                }

                Logic.NEvent.Static.GameAuction.OnSearchTradeItem();
            }
        }
    }
}
