using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NAuction
{
    /// <summary>
    /// Handles the reply to a search for sell-item summaries. On failure it reports the error and
    /// checks one specific code. On success the user's auction entity reads the summary from the
    /// packet, then OnSearchSellItemSummary fires without arguments.
    /// </summary>
    public class QA_SearchSellItemSummary : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Auction.QA_SearchSellItemSummary; } }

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

                Logic.Static.Entity.User.Auction.SellItemSummaryDeserialize(reader);
                Logic.NEvent.Static.GameAuction.OnSearchSellItemSummary();
            }
        }
	}
}
