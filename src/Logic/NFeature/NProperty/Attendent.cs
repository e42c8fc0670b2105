/*
 * Holds a player's attendance-event state, filled from a network packet reader. The constructor
 * sets the popup flags to their defaults. Deserialize reads the new-user attendance data and the
 * month index. The comeback table index is resolved lazily from the static comeback table, using
 * the server's local time. The nested DayAfterDayType has its own Deserialize: it parses a
 * count-prefixed list of Attendance records, each holding per-day Node entries keyed by day index.
 */
using System.Collections.Generic;
using System;
using Swift.Infra.Network.Packet;
using Swift.Infra;
using Logic.NTable.NDynamic;
using Swift.Infra.Clock;

namespace Logic.NFeature.NProperty
{
    public class Attendent
    {
        /// <summary>
        /// Backing store for AttendanceComebackUserTableIndex, whatever its name suggests. A value
        /// of 0 means not yet resolved, so the getter searches the comeback table again on each
        /// read while it stays 0. The AttendanceMonthTableIndex auto-property has its own storage
        /// and never reads or writes this field.
        /// </summary>
        private int attendanceMonthTableIndex = 0;

        /// <summary>
        /// Starts with the week, month, new-semester and comeback flags shown, and the comeback
        /// reward popup and event hidden. The new-user list starts empty so Deserialize can clear
        /// and refill it.
        /// </summary>
        public Attendent()
        {
            this.dayAfterDayType = new DayAfterDayType();
            receiveNewUserAttendanceList = new List<int>();

            IsShownWeek = true;
            IsShownMonth = true;
            IsShowNewSemester = true;
            IsShowComebackUser = true;
            IsShowComebackUserRewardPopup = false;
            IsShowComebackUserEvent = false;
            
        }

        #region Property

        public bool IsShownWeek { set; get; }
        public bool IsShownMonth { set; get; }
        public bool IsShowComebackUser { set; get; }
        /// <summary>
        /// Assigned only in the constructor. It is filled through its own Deserialize, which the
        /// Deserialize of this class does not call.
        /// </summary>
        public DayAfterDayType dayAfterDayType { private set; get; }


       
        public bool IsShowNewSemester { set; get; }
        public List<int> receiveNewUserAttendanceList { set; get; }
        /// <summary>
        /// Highest day index in receiveNewUserAttendanceList after Deserialize, or 0 when the list
        /// is empty.
        /// </summary>
        public int lastNewUserAttendanceIndex { set; get; }
        public int AttendanceNewUserTableIndex { set; get; }
        public DateTime StartAttendanceTime { set; get; }


        public int AttendanceMonthTableIndex { set; get; }
		/// <summary>
		/// While the stored value is 0, the getter walks AttendanceComebackUserContainer.Tree in
		/// its enumeration order. It takes the Index of the first entry whose Expire is later than
		/// the server's local time. If none qualifies it returns 0 and searches again on the next
		/// read. Once a nonzero value is assigned, the search is skipped.
		/// </summary>
		public int AttendanceComebackUserTableIndex 
        {
			get
			{
				if (this.attendanceMonthTableIndex == 0) {
					foreach (KeyValuePair<uint, AttendanceComebackUser> attList in Logic.NTable.NDynamic.Static.Instance.AttendanceComebackUserContainer.Tree) {
						if (attList.Value.Expire > Swift.Infra.Clock.Static.ServerTime.LocalTime()) {
							this.attendanceMonthTableIndex = (int)attList.Value.Index;
							break;
						}
					}
				}
				
				return this.attendanceMonthTableIndex;
			}
			set{ this.attendanceMonthTableIndex = value; }
		}

        public DateTime StartComebackUserTime { set; get; }
        public bool IsShowComebackUserRewardPopup { get; set; }
        public uint ComebackUserTableIndex { get; set; }
        public bool IsShowComebackUserEvent { get; set; }
        #endregion

        /// <summary>
        /// Reads a fixed wire order: new-user table index, count, start time, that many day
        /// indices, the new-semester flag, then the comeback index and the month index. Every value
        /// must be read even when it is not kept, so that later fields stay aligned.
        /// </summary>
        public void Deserialize(Swift.Infra.Network.Packet.Reader reader)
        {
            // result is overwritten by each Read, so each Trace.Assert below checks only the read
            // just before it.
            bool result = true;
            int newUserCount;
            int newUserTableIndex;
            int resMonthAttIndex;
            int resComebackUserIndex;
            DateTime startAttTime;

            result = reader.Read(out newUserTableIndex);
            result = reader.Read(out newUserCount);
            result = reader.Read(out startAttTime);

            // Cleared before refilling so the list holds only this packet's indices.
            receiveNewUserAttendanceList.Clear();
            var max = 0;
            for (var i = 0; i < newUserCount; i++)
            {
                int newUserIndex;
                result = reader.Read(out newUserIndex);
                // Tracks the largest index; for example, received indices 3, 1, 5 give max 5.
                // Starting from 0 means an empty or all-negative list yields 0.
                max = max < newUserIndex ? newUserIndex : max;
                receiveNewUserAttendanceList.Add(newUserIndex);
            }
            bool isShowNewSemester;
            // Read to advance the stream; the value is not copied to IsShowNewSemester.
            result = reader.Read(out isShowNewSemester);
            Trace.Assert(result == true);

            StartAttendanceTime = startAttTime;
            lastNewUserAttendanceIndex = max;
            AttendanceNewUserTableIndex = newUserTableIndex;

            // The comeback index is consumed here but not stored, so
            // AttendanceComebackUserTableIndex keeps resolving from the table.
            result = reader.Read(out resComebackUserIndex);
            result = reader.Read(out resMonthAttIndex);
            Trace.Assert(result == true);

            AttendanceMonthTableIndex = resMonthAttIndex;
        }

        #region Sub Class

        /// <summary>
        /// Attendance events keyed by their Type (see EType), each with its per-day nodes.
        /// </summary>
        public class DayAfterDayType
        {
            #region Field
            private Dictionary<int, Attendance> attendanceTree = new Dictionary<int, Attendance>();
            #endregion

            public DayAfterDayType()
            {
            }

            /// <summary>
            /// Reads a count, then that many Attendance records. A failed count read or a count of
            /// 0 returns without touching the tree. Reading stops at the first record whose
            /// Initialize is false, keeping the records already added. Entries are never removed
            /// here, so a repeated Type, within one packet or across calls, makes Dictionary.Add
            /// throw.
            /// </summary>
            public void Deserialize(Swift.Infra.Network.Packet.Reader reader)
            {
                int _count;
                var result = reader.Read(out _count);
                if (false == result || 0 == _count)
                    return;

                for (int i = 0; i < _count; i++)
                {
                    var _attendance = new Attendance(reader);
                    if (!_attendance.Initialize)
                    {
                        return;
                    }
                    attendanceTree.Add(_attendance.Type, _attendance);
                }
            }

            public Dictionary<int, Attendance> AttendanceTree
            {
                get
                {
                    return attendanceTree;
                }
            }

            #region Sub Class
            /// <summary>
            /// One event: its type, its start date and its nodes keyed by day index, all built
            /// directly from the reader.
            /// </summary>
            public class Attendance
            {
                #region Field
                private int type;
                private DateTime startAttendanceDate;

                private Dictionary<int, Node> nodeTree = new Dictionary<int, Node>();
                #endregion

                /// <summary>
                /// Wire order is node count, type, start date, then the nodes. A count of 0 or less
                /// marks the record uninitialized and reads nothing more, which is where
                /// DayAfterDayType.Deserialize stops.
                /// </summary>
                public Attendance(Swift.Infra.Network.Packet.Reader reader)
                {
                    int nodetreeCount;
                    Initialize = reader.Read(out nodetreeCount);
                    if (0 >= nodetreeCount)
                    {
                        this.Initialize = false;
                        return;
                    }

                    // Each assignment replaces the last, so after these two lines Initialize
                    // reflects only the start-date read.
                    Initialize = reader.Read(out type);
                    Initialize = reader.Read(out startAttendanceDate);

                    for (var i = 0; i < nodetreeCount; i++)
                    {
                        var _node = new Node(reader);
                        // Initialize ends up as the last node's status; a node that failed to read
                        // ends the loop before it is added.
                        this.Initialize = _node.Initialize;

                        if (false == this.Initialize)
                        {
                            break;
                        }

                        // Keyed by day index, so a duplicate dayIndex within one record makes Add
                        // throw.
                        nodeTree.Add(_node.dayIndex, _node);
                    }
                }

                #region Property
                public int Type
                {
                    get
                    {
                        return this.type;
                    }
                }
                public DateTime StartAttendanceDate
                {
                    get
                    {
                        return this.startAttendanceDate;
                    }
                }
                public bool Initialize
                {
                    private set;
                    get;
                }
                public Dictionary<int, Node> NodeTree
                {
                    get
                    {
                        return this.nodeTree;
                    }
                }
                #endregion

                /// <summary>
                /// One day's entry; the four public fields are read from the packet in declaration
                /// order.
                /// </summary>
                public class Node
                {
                    public int dayIndex;
                    public int type;

                    public long attendanceNo;
                    public DateTime receiveTime;

                    private bool initialize = false;

                    public Node( Swift.Infra.Network.Packet.Reader reader )
                    {
                        
                        // initialize is overwritten by each read, so it reports only whether
                        // receiveTime was read.
                        this.initialize = reader.Read(out  dayIndex);
                        this.initialize = reader.Read(out  type);
                        this.initialize = reader.Read(out  attendanceNo);
                        this.initialize = reader.Read(out  receiveTime);
                    }
                    public bool Initialize
                    {
                        get
                        {
                            return this.initialize;
                        }
                    }
                }
            }

            public enum EType
            {
                NewSemester=1,           // 신학기 출석이벤트
                NewUser=2,               // 신규유저 출석이벤트
                /// <summary>
                /// Takes the value 3, one past the last event type.
                /// </summary>
                __Max__,
            }
            #endregion
        }

        #endregion
    }
}
