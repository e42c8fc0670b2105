/*
 * Handles the comeback-user check reply. A successful ack hands the rest of the payload to the
 * ComebackUser dynamic table, while a failure returns without deserializing or raising any event.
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
    /// [QA_ReadComebackUser] 컴백 유저 출현 이벤트 체크
    ///</summary>
    //  =============================================================================
    public class QA_ReadComebackUser : IPacket
    {
        //  =========================================================================
        public QA_ReadComebackUser()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadComebackUser; }
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            using (Code.Ack ack = new Code.Ack(reader))
                {
                if (false == ack.Success)
                    return;
                // This fills the ComebackUser table, which is separate from the
                // AttendanceComebackUser table filled by the attendance replies.
                NTable.NDynamic.ComebackUser.Deserialize(reader);
            }
        }
        //  =========================================================================
    }
}
