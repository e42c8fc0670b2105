/*
 * Handles the crystal shop tab reply. After a successful ack the remaining payload is deserialized
 * into the CristalShopTab dynamic table; a failed ack returns silently and does not touch the
 * table.
 */
using Code = Logic.NProtocol.Code;
using Swift.Infra;
using Swift.Infra.Network;
using NFeature = Logic.NFeature;
using NTable = Logic.NTable;


namespace Logic.NProtocol.NState.NRun.NOperate
{
    //  =============================================================================
    ///<summary>
    /// [QA_ReadCristalShopTab] 크리스탈 상점
    ///</summary>
    //  =============================================================================
    public class QA_ReadCristalShopTab : IPacket
    {
        //  =========================================================================
        public QA_ReadCristalShopTab()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadCristalShopTab; } 
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
			{                        
                if (false == ack.Success)
                    return;

                // This fills CristalShopTab, a table separate from the CristalShop table filled by
                // the shop reply, and no listener is told afterwards.
                NTable.NDynamic.CristalShopTab.Deserialize(reader);
			}
        }
        //  =========================================================================
    }
}
