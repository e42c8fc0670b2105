/*
 * Turns the purchase Ack into one OnCristalItemBuy call. On failure it passes false with the
 * error; on success it passes true with error 0. Nothing beyond the Ack is read.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NCristalShop
{
    public class QA_CristalItemBuy : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.CristalShop.QA_CristalItemBuy; } }

        public void Execute(Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {               
                if(false == ack.Success)
                {
                    Logic.NEvent.Static.GameCristalShop.OnCristalItemBuy(false, ack.Error);
                    return;
                }

                Logic.NEvent.Static.GameCristalShop.OnCristalItemBuy(true, 0);
            }            
        }
	}
}
