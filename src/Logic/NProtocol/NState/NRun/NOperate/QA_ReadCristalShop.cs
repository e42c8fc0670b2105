/*
 * Handles the crystal shop reply. After a successful ack the remaining payload is deserialized
 * into the CristalShop dynamic table; a failed ack returns with no event and does not touch the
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
    /// [QA_ReadCristalShop] 크리스탈 상점
    ///</summary>
    //  =============================================================================
    public class QA_ReadCristalShop : IPacket
    {
        //  =========================================================================
        public QA_ReadCristalShop()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadCristalShop; } 
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
			{                        
                if (false == ack.Success)
                    return;

                // The table reads its own layout from the reader, starting right after the ack, so
                // this call must stay after the Ack is built.
                NTable.NDynamic.CristalShop.Deserialize(reader);
			}
        }
        //  =========================================================================
    }
}
