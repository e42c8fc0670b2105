/*
 * Holds the guild mark table as sheet rows and as a binary stream. Flyweight holds one sheet row
 * with an index, an icon name and a path. Serializer.Serialize writes every row in Static's
 * container as index, icon name, then path. Deserialize reads those triples back into
 * BinaryFlyweight records until an index can no longer be read, registering each path in the
 * shared asset container. Static is the single facade that owns the binary container and installs
 * the serializer; the Extend hooks do nothing.
 */
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using System.Collections.Generic;
using Index = Swift.Infra.NFlyweight.Index;

namespace ClientLogic.Table.NFlyweight.NGuild
{
    /// <summary>
    /// Guild marks a guild can choose: the icon shown in lists and the resource drawn over the
    /// members' heads. Guilds store a mark by its index.
    /// </summary>
    public class Mark
    {
        [Flyweight("Client.GuildMark")]
        public class Flyweight : AFlyweight
        {
            public Index Index;
            public Text IconName;
            public Text Path;

            public Flyweight()
            {
                Index = new Index("Index", this);
                IconName = new Text("IconName", this);
                Path = new Text("Path", this);
            }
        }

        class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }

        public class BinaryFlyweight
        {
            public ushort Index;
            public string IconName;
            public NBase.NObject.NFlyweight.Asset AssetFlyweight;
        }

        public class Serializer : ISerializer
        {
            public void Serialize(AWriter writer)
            {
                foreach (AFlyweight aflyweight in Static.Instance.Container)
                {
                    // The container must hold only this Flyweight type; any other entry becomes
                    // null here and the next Write throws a NullReferenceException.
                    Flyweight flyweight = aflyweight as Flyweight;
                    writer.Write(flyweight.Index.Value);
                    writer.Write(flyweight.IconName.Value);
                    writer.Write(flyweight.Path.Value);
                }
            }

            public void Deserialize(AReader reader)
            {
                // No record count is written, so only the first read of each record is tested and
                // the end of the stream ends the loop.
                while (true)
                {
                    BinaryFlyweight flyweight = new BinaryFlyweight();
                    if (false == reader.Read(out flyweight.Index))
                    {
                        break;
                    }
                    reader.Read(out flyweight.IconName);
                    string path;
                    reader.Read(out path);
                    // Each path is kept as an asset entry from the shared asset container rather
                    // than as a string.
                    flyweight.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(path, false);

                    // Listed in file order, which is the order the mark list shows.
                    Static.Instance.BinaryContainer.Insert(flyweight);
                    // Inserted a second time keyed by Index, so a guild's stored index finds its
                    // mark while the plain insert keeps the list order.
                    Static.Instance.BinaryContainer.Insert(flyweight.Index, flyweight);
                }
            }

            public void Link()
            {
            }

            public void Validate()
            {
            }
        }

        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// Created by the static initializer, so the container and serializer exist before
            /// Instance is first returned.
            /// </summary>
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            public BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }

            public Static() : base(new Extend())
            {
                // The container is created before SetSerializer so Deserialize always has
                // somewhere to insert records.
                BinaryContainer = new BinaryContainer<BinaryFlyweight>();
                SetSerializer(new Serializer());
            }
        }
    }
}
