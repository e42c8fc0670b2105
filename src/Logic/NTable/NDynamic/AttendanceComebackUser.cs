/*
 * Holds attendance entries read from an AReader in a shared container and caches them in a binary
 * file. Deserialize checks a leading flag, replaces the container's entries and version, then
 * calls Save, so a later Load can restore the same data from TablePath. Each entry maps day
 * indices to Day records whose key resolves to an item flyweight when it is read. Save and Load
 * must agree on field order and on the protocol number; Load ignores a file written with any other
 * number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Swift.Infra;
using Swift.Infra.IO;

namespace Logic.NTable.NDynamic
{
    public class AttendanceComebackUser
    {
        public class Container
        {
            /// <summary>
            /// Written as the file's first int; Load rejects a file whose first int differs, so it
            /// does not misread it.
            /// </summary>
            private const int protocol = 1;
            /// <summary>
            /// Keyed by attendance Index. Insert and Load both use Add, so a repeated index throws
            /// ArgumentException.
            /// </summary>
            private Dictionary<uint, AttendanceComebackUser> tree = new Dictionary<uint, AttendanceComebackUser>();
            public Container()
            {
                Version = string.Empty;
            }
            public string Version { get; set; }
            public void Insert(AttendanceComebackUser attendance)
            {
                tree.Add(attendance.Index, attendance);
            }
            public void Clear()
            {
                tree.Clear();
            }
            /// <summary>
            /// Writes, in order: protocol, version, entry count, then for each entry its index,
            /// expire time and day count followed by four ints per day. Example: one entry with two
            /// days gives 1, version, 1, index, expire, 2, then eight ints. Load reads the same
            /// order back.
            /// </summary>
            public void Save()
            {
                // CreateDirectory does nothing when the folder already exists, so Save also works
                // on the first run.
                System.IO.Directory.CreateDirectory(Static.Instance.TablePath);
                using (var writer = new DeviceWriter(Static.Instance.TablePath + "/AttendanceComebackUser.bin"))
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

                            writer.Write(pIndex);
                            writer.Write(pAttachType);
                            writer.Write(pKey);
                            writer.Write(pValue);
                        }
                    }
                }
            }
            /// <summary>
            /// Returns at once when the tree already has entries, so data put there by Deserialize
            /// is not replaced by the disk copy. A missing file leaves the container as it was.
            /// </summary>
            public void Load()
            {
                if (tree.Count > 0)
                    return;

                string fileName = Static.Instance.TablePath + "/AttendanceComebackUser.bin";
                if (!File.Exists(fileName))
                    return;

                using (var reader = new DeviceReader(fileName))
                {
                    int protocol;
                    reader.Read(out protocol);
                    // Returns before Version is read, so both the tree and Version keep their
                    // earlier values.
                    if (protocol != 1)
                        return;

                    string version;
                    reader.Read(out version);
                    Version = version;

                    int count;
                    reader.Read(out count);
                    // A stored count of zero reads no entries; the tree stays empty while Version
                    // is already set from the file.
                    for (int i = 0; i < count; ++i)
                    {
                        uint idx;
                        reader.Read(out idx);

                        DateTime expire;
                        reader.Read(out expire);

                        int dayCount;
                        reader.Read(out dayCount);


                        AttendanceComebackUser attendance = new AttendanceComebackUser();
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

                            var day = new AttendanceComebackUser.Day(dayIndex, attachType, key, value);
                            // The day index is also the dictionary key, so two days with the same
                            // index in one entry throw.
                            attendance.DayTree.Add(dayIndex, day);
                        }

                        tree.Add(idx, attendance);
                    }
                }
            }
            public IDictionary<uint, AttendanceComebackUser> Tree { get { return tree; } }
        }
        /// <summary>
        /// Reward for one attendance day; index repeats the DayTree key under which the day is
        /// stored.
        /// </summary>
        public class Day
        {
            public Day(int index, int attachType, int key, int value)
            {
                this.index = index;
                this.attachType = attachType;
                this.key = key;
                this.value = value;
            }
            public int index { get; private set; }
            public int attachType { get; private set; }
            public int key { get; private set; }
            public int value { get; private set; }
            /// <summary>
            /// Searches the item table by key on each access, so it reflects the table at the time
            /// it is read.
            /// </summary>
            public NFlyweight.NItem.Item.BinaryFlyweight flyweight { get { return NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(key); } }
        }
        public AttendanceComebackUser()
        {
            DayTree = new Dictionary<int, Day>();
        }
        public uint Index { get; private set; }
        public DateTime Expire { get; private set; }
        public Dictionary<int, Day> DayTree { get; private set; }
        /// <summary>
        /// A false leading flag returns at once and leaves the container's data and version
        /// untouched. Otherwise the container is cleared first, so the payload fully replaces it.
        /// Save runs only after every entry has been inserted.
        /// </summary>
        public static void Deserialize(AReader reader)
        {
            bool finish;
            bool state = reader.Read(out finish);
            if (finish == false)
                return;

            string version;
            state = reader.Read(out version);

            Static.Instance.AttendanceComebackUserContainer.Clear();
            Static.Instance.AttendanceComebackUserContainer.Version = version;

            uint attendanceCount;
            state = reader.Read(out attendanceCount);
            for (int i = 0; i < attendanceCount; ++i)
            {
                DateTime expire;
                // Index is read before expire even though expire is declared first; this matches
                // the order used in the file.
                uint index; state = reader.Read(out index);
                state = reader.Read(out expire);

                uint dayCount; state = reader.Read(out dayCount);
                AttendanceComebackUser attendance = new AttendanceComebackUser();
                attendance.Index = index;
                attendance.Expire = expire;

                for (int j = 0; j < dayCount; ++j)
                {
                    int dayIndex; state = reader.Read(out dayIndex);
                    int attachType; state = reader.Read(out attachType);
                    int key; state = reader.Read(out key);
                    int value; state = reader.Read(out value);

                    var day = new AttendanceComebackUser.Day(dayIndex, attachType, key, value);
                    attendance.DayTree.Add(dayIndex, day);
                }
                
                Static.Instance.AttendanceComebackUserContainer.Insert(attendance);
            }
            Static.Instance.AttendanceComebackUserContainer.Save();
        }
    }
}
