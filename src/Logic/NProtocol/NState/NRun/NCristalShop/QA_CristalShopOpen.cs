/*
 * Deserializes the shop table only when the Ack succeeds, but raises OnCristalShopOpen in both
 * cases. After a failure, listeners therefore see whatever table data existed before.
 */
using Swift.Infra.Network.Packet;

namespace Logic.NProtocol.NState.NRun.NCristalShop
{
    public class QA_CristalShopOpen : IPacket
    {
        public uint Code { get { return Logic.NProtocol.NCode.Game.CristalShop.QA_CristalShopOpen; } }

        public void Execute(Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (ack.Success)
                {
                    NTable.NDynamic.CristalShop.Deserialize(reader);
                }

                Logic.NEvent.Static.GameCristalShop.OnCristalShopOpen();
            }  
        }
	}
}
