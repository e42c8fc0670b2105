namespace Logic.NTable.NDynamic
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Swift.Infra.IO;

    /// <summary>
    /// New-semester attendance tables, filled from the server stream and cached on disk like
    /// AttendanceComebackUser, whose day entries they share.
    /// </summary>
    public class AttendanceNewSemester
    {
        public uint Index { get; private set; }
        public DateTime Expire { get; private set; }
        public Dictionary<int, AttendanceComebackUser.Day> DayTree { get; private set; }

        public AttendanceNewSemester()
        {
            DayTree = new Dictionary<int, AttendanceComebackUser.Day>();
        }

        /// <summary>
        /// Reads the tables from the server stream; a false leading flag keeps the current data.
        /// The new tables replace the old ones and are saved at once.
        /// </summary>
        public static void Deserialize(AReader reader)
        {
            if (Static.Instance.AttendanceNewSemesterContainer.Read(reader))
            {
                Static.Instance.AttendanceNewSemesterContainer.Save();
            }
        }

        public class Container
        {
            private const int protocol = 1;
            private const string fileName = "/AttendanceNewSemester.bin";
            private Dictionary<uint, AttendanceNewSemester> tree = new Dictionary<uint, AttendanceNewSemester>();

            public Container()
            {
                Version = string.Empty;
            }

            public string Version { get; set; }

            public IDictionary<uint, AttendanceNewSemester> Tree { get { return tree; } }

            /// <summary>
            /// The first table that has not expired yet by server time, or null when all have.
            /// </summary>
            public AttendanceNewSemester RemainFlyweight
            {
                get
                {
                    DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                    foreach (var attendance in tree.Values)
                    {
                        if (attendance.Expire > now)
                        {
                            return attendance;
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Same layout as AttendanceComebackUser: valid flag, version, table count, then per
            /// table index, expire and day count, and four ints per day.
            /// </summary>
            internal bool Read(AReader reader)
            {
                bool valid;
                reader.Read(out valid);
                if (!valid)
                {
                    return false;
                }
                string version;
                reader.Read(out version);
                Version = version;
                tree.Clear();
                uint count;
                reader.Read(out count);
                for (int i = 0; i < count; ++i)
                {
                    var attendance = new AttendanceNewSemester();
                    uint index;
                    reader.Read(out index);
                    DateTime expire;
                    reader.Read(out expire);
                    uint dayCount;
                    reader.Read(out dayCount);
                    attendance.Index = index;
                    attendance.Expire = expire;
                    for (int j = 0; j < dayCount; ++j)
                    {
                        int dayIndex, attachType, key, value;
                        reader.Read(out dayIndex);
                        reader.Read(out attachType);
                        reader.Read(out key);
                        reader.Read(out value);
                        attendance.DayTree.Add(dayIndex, new AttendanceComebackUser.Day(dayIndex, attachType, key, value));
                    }
                    tree.Add(index, attendance);
                }
                return true;
            }

            public void Save()
            {
                Directory.CreateDirectory(Static.Instance.TablePath);
                using (var writer = new DeviceWriter(Static.Instance.TablePath + fileName))
                {
                    writer.Write(protocol);
                    writer.Write(true);
                    writer.Write(Version);
                    writer.Write((uint)tree.Count);
                    foreach (var attendance in tree.Values)
                    {
                        writer.Write(attendance.Index);
                        writer.Write(attendance.Expire);
                        writer.Write((uint)attendance.DayTree.Count);
                        foreach (var day in attendance.DayTree.Values)
                        {
                            writer.Write(day.index);
                            writer.Write(day.attachType);
                            writer.Write(day.key);
                            writer.Write(day.value);
                        }
                    }
                }
            }

            /// <summary>
            /// Reads the saved copy only while the table is empty; a missing file or another
            /// protocol leaves it empty.
            /// </summary>
            public void Load()
            {
                string path = Static.Instance.TablePath + fileName;
                if (tree.Count > 0 || !File.Exists(path))
                {
                    return;
                }
                using (var reader = new DeviceReader(path))
                {
                    int localProtocol;
                    reader.Read(out localProtocol);
                    if (localProtocol == protocol)
                    {
                        Read(reader);
                    }
                }
            }
        }
    }
}
