/*
 * Handles the reply to buying extra trade slots. On failure it closes the slot purchase popup and
 * reports the error. On success it reads an int, stores it as the user's extension space size and
 * raises OnTradeItemExtensionSpace.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NAuction
{
    public class QA_TradeItemExtensionSpace : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.Auction.QA_TradeItemExtensionSpace; } }

        public void Execute(Reader reader)
        {
            const bool tr = true;
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                {
                    Logic.NEvent.Static.GameAuction.OnCloseBuyRegistSlotPopup();
                    Logic.NEvent.Static.GameAuction.OnError(ack.Error);
                    if (ack.Error == 268644646u)
                    {
                        Logic.NEvent.Static.GameAuction.OnNotUseAuction();
                    }
                    return;
                }

                int AddedSpaceSize;
                bool r = reader.Read(out AddedSpaceSize);
                Swift.Infra.Trace.Assert(tr == r);

                // The value read overwrites TradeItemExtensionSpaceSize; it is not added to the
                // previous size.
                Logic.Static.Entity.User.Auction.TradeItemExtensionSpaceSize = AddedSpaceSize;
                Logic.NEvent.Static.GameAuction.OnTradeItemExtensionSpace();
            }
        }
	}
}
