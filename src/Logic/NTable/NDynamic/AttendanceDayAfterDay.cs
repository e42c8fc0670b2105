/*
 * Keeps day-after-day attendance entries in a shared container and mirrors them to
 * attendanceDayAfterDay.bin under TablePath. Deserialize reads a flagged payload from an AReader,
 * clears and refills the container, sets its version and then calls Save. Load rebuilds the
 * container from that file, but only while the container is empty and the file's protocol matches.
 * Each Day carries four ints and two flags, and its key looks up an item flyweight when read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Swift.Infra;
using Swift.Infra.IO;

namespace Logic.NTable.NDynamic
{
    public class AttendanceDayAfterDay
    {
        public class Container
        {
            /// <summary>
            /// First int of the file; Load stops at once unless the file starts with this same
            /// value.
            /// </summary>
            private const int protocol = 1;
            /// <summary>
            /// One entry per attendance Index; adding an index that is already present throws.
            /// </summary>
            private Dictionary<uint, AttendanceDayAfterDay> tree = new Dictionary<uint, AttendanceDayAfterDay>();
            public Container()
            {
                Version = string.Empty;
            }
            public string Version { get; set; }
            public void Insert(AttendanceDayAfterDay attendance)
            {
                tree.Add(attendance.Index, attendance);
            }
            public void Clear()
            {
                tree.Clear();
            }
            /// <summary>
            /// File layout: protocol, version, entry count, then per entry index, expire, day count
            /// and, for each day, index, attach type, key, value, hot-day flag and special-day
            /// flag. Example: one entry with two days writes 1, version, 1, index, expire, 2, then
            /// two groups of four ints and two bools.
            /// </summary>
            public void Save()
            {
                // Makes sure the table folder exists before the writer opens the file; it is
                // harmless when the folder is already there.
                System.IO.Directory.CreateDirectory(Static.Instance.TablePath);
                using (var writer = new DeviceWriter(Static.Instance.TablePath + "/attendanceDayAfterDay.bin"))
                {
                    string version = Version;
                    writer.Write(protocol);
                    writer.Write(version);

                    int count = tree.Count;
                    writer.Write(count);

                    foreach (var entry in tree)
                    {
                        uint idx = entry.Value.Index;
                        DateTime expire = entry.Value.Expire;
                        int days = entry.Value.DayTree.Count;

                        writer.Write(idx);
                        writer.Write(expire);
                        writer.Write(days);

                        foreach (var d in entry.Value.DayTree)
                        {
                            int pIndex = d.Value.index;
                            int pAttachType = d.Value.attachType;
                            int pKey = d.Value.key;
                            int pValue = d.Value.value;
                            // The two flags come after the four ints in every day record, and Load
                            // and Deserialize read them at that same point.
                            bool pHotDay = d.Value.hotDay;
                            bool pSpecialDay = d.Value.specialDay;

                            writer.Write(pIndex);
                            writer.Write(pAttachType);
                            writer.Write(pKey);
                            writer.Write(pValue);
                            writer.Write(pHotDay);
                            writer.Write(pSpecialDay);
                        }
                    }
                }
            }
            /// <summary>
            /// Skips loading when entries are already present, so a fresh Deserialize result wins
            /// over the disk copy. A missing file is treated as nothing to load.
            /// </summary>
            public void Load()
            {
                if (tree.Count > 0)
                    return;

                string fileName = Static.Instance.TablePath + "/attendanceDayAfterDay.bin";
                if (!File.Exists(fileName))
                    return;

                using (var reader = new DeviceReader(fileName))
                {
                    int protocol;
                    reader.Read(out protocol);
                    // A different protocol returns before the version is read, leaving Version and
                    // the tree unchanged.
                    if (protocol != 1)
                        return;

                    string version;
                    reader.Read(out version);
                    Version = version;

                    int count;
                    reader.Read(out count);
                    // Uses the stored count to know how many entries follow; zero leaves the tree
                    // empty.
                    for (int i = 0; i < count; ++i)
                    {
                        uint idx;
                        reader.Read(out idx);

                        DateTime expire;
                        reader.Read(out expire);

                        int dayCount;
                        reader.Read(out dayCount);


                        AttendanceDayAfterDay attendance = new AttendanceDayAfterDay();
                        attendance.Index = idx;
                        attendance.Expire = expire;

                        for (int j = 0; j < dayCount; ++j)
                        {
                            int dayIndex;
                            reader.Read(out dayIndex);

                            int attachType;
                            reader.Read(out attachType);

                            int key;
                            reader.Read(out key);

                            int value;
                            reader.Read(out value);

                            bool hotDay;
                            reader.Read(out hotDay);

                            bool specialDay;
                            reader.Read(out specialDay);

                            var day = new AttendanceDayAfterDay.Day(dayIndex, attachType, key, value, hotDay, specialDay);
                            // Day index doubles as the key, so a repeated day index within one
                            // entry throws.
                            attendance.DayTree.Add(dayIndex, day);
                        }

                        tree.Add(idx, attendance);
                    }
                }
            }
            public IDictionary<uint, AttendanceDayAfterDay> Tree { get { return tree; } }
        }
        /// <summary>
        /// One day's reward plus two flags; index repeats the DayTree key under which the day is
        /// stored.
        /// </summary>
        public class Day
        {
            public Day(int index, int attachType, int key, int value, bool hotDay, bool specialDay)
            {
                this.index = index;
                this.attachType = attachType;
                this.key = key;
                this.value = value;
                this.hotDay = hotDay;
                this.specialDay = specialDay;
            }
            public int index { get; private set; }
            public int attachType { get; private set; }
            public int key { get; private set; }
            public int value { get; private set; }
            public bool hotDay { get; private set; }
            public bool specialDay { get; private set; }
            /// <summary>
            /// Not cached: each read searches the item table by key again.
            /// </summary>
            public NFlyweight.NItem.Item.BinaryFlyweight flyweight { get { return NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(key); } }
        }
        public AttendanceDayAfterDay()
        {
            DayTree = new Dictionary<int, Day>();
        }
        public uint Index { get; private set; }
        public DateTime Expire { get; private set; }
        public Dictionary<int, Day> DayTree { get; private set; }
        /// <summary>
        /// When the first bool is false the payload carries no table, and the container keeps its
        /// old contents. Otherwise the container is cleared, then refilled entry by entry in the
        /// same field order Save uses, and Save writes the result to disk.
        /// </summary>
        public static void Deserialize(AReader reader)
        {
            bool finish;
            bool state = reader.Read(out finish);
            if (finish == false)
                return;

            string version;
            state = reader.Read(out version);

            Static.Instance.AttendanceDayAfterDayContainer.Clear();
            Static.Instance.AttendanceDayAfterDayContainer.Version = version;

            uint attendanceCount;
            state = reader.Read(out attendanceCount);
            for (int i = 0; i < attendanceCount; ++i)
            {
                DateTime expire;
                uint index; state = reader.Read(out index);
                state = reader.Read(out expire);

                uint dayCount; state = reader.Read(out dayCount);
                AttendanceDayAfterDay attendance = new AttendanceDayAfterDay();
                attendance.Index = index;
                attendance.Expire = expire;

                for (int j = 0; j < dayCount; ++j)
                {
                    int dayIndex; state = reader.Read(out dayIndex);
                    int attachType; state = reader.Read(out attachType);
                    int key; state = reader.Read(out key);
                    int value; state = reader.Read(out value);
                    bool hotDay; state = reader.Read(out hotDay);
                    // The two flags close each day record, as in the file layout.
                    bool specialDay; state = reader.Read(out specialDay);

                    var day = new AttendanceDayAfterDay.Day(dayIndex, attachType, key, value, hotDay, specialDay);
                    attendance.DayTree.Add(dayIndex, day);
                }

                Static.Instance.AttendanceDayAfterDayContainer.Insert(attendance);
            }
            // Saving after the loop means the file holds the complete new set, not a partial one.
            Static.Instance.AttendanceDayAfterDayContainer.Save();
        }
    }
}
