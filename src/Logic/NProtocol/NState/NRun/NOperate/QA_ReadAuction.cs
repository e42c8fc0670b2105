/*
 * Handles the auction data reply. After a successful ack the remaining payload is deserialized
 * into the Auction dynamic table; a failed ack returns with no event and does not touch the table.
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
    /// [QA_ReadAuction] 경매장
    ///</summary>
    //  =============================================================================
    public class QA_ReadAuction : IPacket
    {
        //  =========================================================================
        public QA_ReadAuction()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadAuction; } 
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
			{                        
                if (false == ack.Success)
                    return;

                // Reading continues from where the ack ended, so this call must stay after the Ack
                // is built.
                NTable.NDynamic.Auction.Deserialize(reader);
			}
        }
        //  =========================================================================
    }
}
