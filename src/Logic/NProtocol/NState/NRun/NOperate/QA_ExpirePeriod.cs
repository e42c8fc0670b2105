/*
 * Handles the expire-period reply by clearing the expire-period feature's packetSendFlag; neither
 * the ack nor any payload is read.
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
    /// [QA_ExpirePeriod] 만료처리
    ///</summary>
    //  =============================================================================
    class QA_ExpirePeriod : IPacket
    {
        //  =========================================================================
        public QA_ExpirePeriod()
        {
        }
        //  =========================================================================
        public uint Code
        {
            // This is a fixed literal code, unlike the NCode table lookups used by most other
            // handlers here.
            get { return 0x10030F1F; } 
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            // Any reply with this code clears the flag, whatever its contents.
            NFeature.NExpirePeriod.Static.ExpirePeriod.packetSendFlag = false;
        }
        //  =========================================================================
    }
}
