/*
 * Holds five reply handlers for attendance data, one for each attendance table in NTable.NDynamic.
 * Each builds the ack from the reader and returns silently if it failed. Otherwise it lets the
 * matching table deserialize the rest of the payload. None of them raises an event, so the only
 * effect is that the table is refilled.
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
    /// [QA_ReadAttendance] 출석
    ///</summary>
    //  =============================================================================
    public class QA_ReadAttendance : IPacket
    {
        //  =========================================================================
        public QA_ReadAttendance()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadAttendance; } 
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            // The ack is built first from the same reader, so the table's Deserialize starts on
            // the payload that follows it.
            using (Code.Ack ack = new Code.Ack(reader))
			{                        
                // On failure this handler leaves the table untouched and tells no listener.
                if (false == ack.Success)
                    return;
                // The field layout belongs to the table's Deserialize; this handler only routes
                // the reader to it.
                NTable.NDynamic.Attendance.Deserialize(reader);
			}
        }
        //  =========================================================================
    }

    //  =============================================================================
    ///<summary>
    /// [QA_ReadAttendanceComebackUser] 이벤트 - 컴백 유저 출석 이벤트
    ///</summary>
    //  =============================================================================    
    public class QA_ReadAttendanceComebackUser : IPacket
    {
        //  =========================================================================
        public QA_ReadAttendanceComebackUser()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadAttendanceComebackUser; }
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            // Same flow as the plain attendance reply, routed to the AttendanceComebackUser table.
            // That table is separate from the ComebackUser table filled by the comeback-user check
            // reply.
            using (Code.Ack ack = new Code.Ack(reader))
            {
                // A failed ack returns before any payload is read, so the comeback attendance
                // table keeps its previous contents.
                if (false == ack.Success)
                    return;
                NTable.NDynamic.AttendanceComebackUser.Deserialize(reader);
            }
        }
        //  =========================================================================
    }

    //  =============================================================================
    ///<summary>
    /// [QA_ReadAttendanceDayAfterDay] 이벤트-%d일 연속 출석 이벤트
    ///</summary>
    //  =============================================================================    
    public class QA_ReadAttendanceDayAfterDay : IPacket
    {
        //  =========================================================================
        public QA_ReadAttendanceDayAfterDay()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadAttendanceDayAfterDay; }
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            // Same flow, routed to the AttendanceDayAfterDay table; the payload is consumed only
            // on success.
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                    return;
                NTable.NDynamic.AttendanceDayAfterDay.Deserialize(reader);
            }
        }
        //  =========================================================================
    }
    
    //  =============================================================================
    ///<summary>
    /// [QA_ReadAttendanceMonth] 이벤트 - 한달동안 매일 출석 이벤트
    ///</summary>
    //  =============================================================================    
    public class QA_ReadAttendanceMonth : IPacket
    {
        //  =========================================================================
        public QA_ReadAttendanceMonth()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadAttendanceMonth; }
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            // Same flow, routed to the AttendanceMonth table; the order of ack first, then table
            // deserialize, must be kept here as in the other handlers.
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                    return;
                NTable.NDynamic.AttendanceMonth.Deserialize(reader);
            }
        }
        //  =========================================================================
    }
    
    //  =============================================================================
    ///<summary>
    /// [QA_ReadAttendanceNewSemester] 이벤트-신학기출석 이벤트
    ///</summary>
    //  =============================================================================    
    public class QA_ReadAttendanceNewSemester : IPacket
    {
        //  =========================================================================
        public QA_ReadAttendanceNewSemester()
        {
        }
        //  =========================================================================
        public uint Code
        {
            get { return Logic.NProtocol.NCode.Game.Operate.QA_ReadAttendanceNewSemester; }
        }
        //  =========================================================================
        public void Execute(Swift.Infra.Network.Packet.Reader reader)
        {
            // Same flow, routed to the AttendanceNewSemester table; as with the others, a failed
            // ack raises no event and reads nothing further.
            using (Code.Ack ack = new Code.Ack(reader))
            {
                if (false == ack.Success)
                    return;
                NTable.NDynamic.AttendanceNewSemester.Deserialize(reader);
            }
        }
        //  =========================================================================
    }
}
