namespace Logic.NTable.NDynamic
{
    using System.Collections.Generic;
    using System.IO;
    using Swift.Infra.IO;

    /// <summary>
    /// Comeback-user reward tables, filled from the server stream and cached on disk like
    /// AttendanceComebackUser.
    /// </summary>
    public class ComebackUser
    {
        /// <summary>
        /// The server's number for the kind of comeback table.
        /// </summary>
        public enum EType
        {
        }

        /// <summary>
        /// One reward slot; key is the item index when the reward is an item.
        /// </summary>
        public class Reward : AttendanceComebackUser.Day
        {
            public Reward(int index, int attachType, int key, int value) : base(index, attachType, key, value) { }

            public NFlyweight.NItem.Item.BinaryFlyweight Flyweight { get { return flyweight; } }
        }

        public uint Index { get; private set; }
        public EType Type { get; private set; }
        /// <summary>
        /// Reward slot number (from 1) to reward.
        /// </summary>
        public Dictionary<int, Reward> RewardTree { get; private set; }

        public ComebackUser()
        {
            RewardTree = new Dictionary<int, Reward>();
        }

        /// <summary>
        /// Reads the tables from the server stream; a false leading flag keeps the current data.
        /// The new tables replace the old ones and are saved at once.
        /// </summary>
        public static void Deserialize(AReader reader)
        {
            if (Static.Instance.ComebackUserContainer.Read(reader))
            {
                Static.Instance.ComebackUserContainer.Save();
            }
        }

        public class Container
        {
            private const int protocol = 1;
            private const string fileName = "/ComebackUser.bin";
            private Dictionary<uint, ComebackUser> tree = new Dictionary<uint, ComebackUser>();

            public Container()
            {
                Version = string.Empty;
            }

            public string Version { get; set; }

            public IDictionary<uint, ComebackUser> Tree { get { return tree; } }

            /// <summary>
            /// Layout: valid flag, version, table count, then per table index, type and reward
            /// count, and four ints per reward.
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
                int count;
                reader.Read(out count);
                for (int i = 0; i < count; ++i)
                {
                    var comeback = new ComebackUser();
                    uint index;
                    reader.Read(out index);
                    int type;
                    reader.Read(out type);
                    int rewardCount;
                    reader.Read(out rewardCount);
                    comeback.Index = index;
                    comeback.Type = (EType)type;
                    for (int j = 0; j < rewardCount; ++j)
                    {
                        int rewardIndex, attachType, key, value;
                        reader.Read(out rewardIndex);
                        reader.Read(out attachType);
                        reader.Read(out key);
                        reader.Read(out value);
                        comeback.RewardTree.Add(rewardIndex, new Reward(rewardIndex, attachType, key, value));
                    }
                    tree.Add(index, comeback);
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
                    writer.Write(tree.Count);
                    foreach (var comeback in tree.Values)
                    {
                        writer.Write(comeback.Index);
                        writer.Write((int)comeback.Type);
                        writer.Write(comeback.RewardTree.Count);
                        foreach (var reward in comeback.RewardTree.Values)
                        {
                            writer.Write(reward.index);
                            writer.Write(reward.attachType);
                            writer.Write(reward.key);
                            writer.Write(reward.value);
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
