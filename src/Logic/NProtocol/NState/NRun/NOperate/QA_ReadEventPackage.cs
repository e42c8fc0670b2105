/*
 * Handles the event-package reply. A failed ack reports false through OnReadEventPackage; a
 * success deserializes the payload into the EventPackage dynamic table and then reports true.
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
    /// [QA_ReadEventPackage] 이벤트 패키지
    ///</summary>
    //  =============================================================================
    public class QA_ReadEventPackage : IPacket
    {
        //  =========================================================================
        public QA_ReadEventPackage()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadEventPackage; } 
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                {
                    // The listener is told of the failure here, unlike the silent attendance and
                    // shop handlers.
                    Logic.NEvent.Static.GameOperate.OnReadEventPackage(false);
                    return;
                }

                NTable.NDynamic.EventPackage.Deserialize(reader);
                // The event fires after Deserialize returns, so a listener sees the refreshed
                // table.
                Logic.NEvent.Static.GameOperate.OnReadEventPackage(true); 
			}
        }
        //  =========================================================================
    }
}
