/*
 * Handles the event-duty reply. A successful ack hands the rest of the payload to the EventDuty
 * dynamic table to deserialize; a failure returns without reading further or raising an event.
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
    /// [QA_ReadEventDuty] 이벤트용 명성 요청
    ///</summary>
    //  =============================================================================
    public class QA_ReadEventDuty : IPacket
    {
        //  =========================================================================
        public QA_ReadEventDuty()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadEventDuty; } 
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                    return;

                // The reader is positioned just after the ack, which is where the table's
                // Deserialize expects to begin.
                NTable.NDynamic.EventDuty.Deserialize(reader);
			}
        }
        //  =========================================================================
    }
}
