/*
 * Handles the expedition data reply. After a successful ack the remaining payload is deserialized
 * into the Expedition dynamic table; a failed ack returns with no event and does not touch the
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
    /// [QA_ReadExpedition] 원정대
    ///</summary>
    //  =============================================================================
    public class QA_ReadExpedition : IPacket
    {
        //  =========================================================================
        public QA_ReadExpedition()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadExpedition; } 
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
			{                        
                if (false == ack.Success)
                    return;
                // The reader continues from the end of the ack, so this call must come after the
                // Ack is constructed.
                NTable.NDynamic.Expedition.Deserialize(reader);
			}
        }
        //  =========================================================================
    }
}
