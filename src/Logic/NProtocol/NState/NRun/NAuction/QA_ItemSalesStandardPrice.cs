/*
 * Handles the reply that supplies pricing data for an item about to be listed. On failure it only
 * raises events for two specific error codes. On success it reads the item number, standard price
 * and registration count, in that order, and opens the sell info popup with them.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NAuction
{
    public class QA_ItemSalesStandardPrice : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Auction.QA_ItemSalesStandardPrice; } }

        public void Execute(Reader reader)
        {
            const bool tr = true;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                {
                    if (ack.Error == 268644646u)
                    {
                        Logic.NEvent.Static.GameAuction.OnNotUseAuction();
                    }

                    // Unlike the registration reply, a failure here raises no OnError and closes
                    // no popup.
                    if (ack.Error == 268644647u)
                    {
                        Logic.NEvent.Static.GameAuction.OnAuctionUnable();
                    }
                    return;
                }

                long itemNo;
                bool r = reader.Read(out itemNo);

                long standardPrice;
                r = reader.Read(out standardPrice);

                long registCount;
                r = reader.Read(out registCount);


                Swift.Infra.Trace.Assert(tr == r);

                Logic.NEvent.Static.GameAuction.OnAuctionSellInfoPopupOpen(itemNo, standardPrice, registCount);
            }
        }
    }
}
