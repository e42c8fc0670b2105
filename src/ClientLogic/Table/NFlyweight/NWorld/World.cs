/*
 * Defines each world's client table row, its binary runtime form, and the singleton facade that
 * holds both. Serializer.Serialize walks the table container and writes each world's client
 * fields, then its logic part. Deserialize reads that stream back into BinaryFlyweight objects
 * until a code read fails. Along the way it turns paths into asset entries and the world change
 * name into a registered strategy. Each binary world owns a logic BinaryFlyweight that points back
 * to it, and is stored in the binary container under both its code and its index.
 */
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using System.Collections.Generic;
using Index = Swift.Infra.NFlyweight.Index;

namespace ClientLogic.Table.NFlyweight.NWorld
{
    /// <summary>
    /// Client part of the worlds: name, map resource, music and the screen effects shown on entry.
    /// The binary form of a world carries its logic part too, so the logic world table reads its
    /// binary worlds from here.
    /// </summary>
    public class World
    {
        [Flyweight("Client.World")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;
            public Text WorldName;
            public Text Path;
            public Text BgmPath;
            public StrategyRef WorldChange;
            public Bool Town;
            public Bool PCHidden;
            public Text ScreenFx;
            public Text MaskFxTexture;
            public Bool UseMapDiscription;
            public Bool UseGrayFx;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                WorldName = new Text("WorldName", this);
                Path = new Text("Path", this);
                BgmPath = new Text("BgmPath", this);
                // The strategy is named by text and resolved through WorldChangeRegister; the
                // default set below, Normal, is one of the names Static registers.
                WorldChange = new StrategyRef("WorldChange", this, Static.Instance.WorldChangeRegister);
                Town = new Bool("Town", this);
                PCHidden = new Bool("PCHidden", this);
                ScreenFx = new Text("ScreenFx", this);
                MaskFxTexture = new Text("MaskFxTexture", this);
                UseMapDiscription = new Bool("UseMapDiscription", this);
                UseGrayFx = new Bool("UseGrayFx", this);

                // An ordinary field: normal world change, no music, no screen effects.
                BgmPath.SetDefault(string.Empty);
                WorldChange.SetDefault("Normal");
                Town.SetDefault(false);
                PCHidden.SetDefault(false);
                ScreenFx.SetDefault(string.Empty);
                MaskFxTexture.SetDefault(string.Empty);
                UseMapDiscription.SetDefault(false);
                UseGrayFx.SetDefault(false);
            }

            /// <summary>
            /// The paired logic row; null when pair is unset or holds another type, since the cast
            /// uses as.
            /// </summary>
            public Logic.NTable.NFlyweight.NWorld.World.Flyweight Logic
            {
                get { return pair as Logic.NTable.NFlyweight.NWorld.World.Flyweight; }
            }
        }

        /// <summary>
        /// Every hook is empty; an instance is only passed to the Facade base in Static's
        /// constructor.
        /// </summary>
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
            public string Code;
            public ushort Index;
            /// <summary>
            /// Language code of the world's name.
            /// </summary>
            public string WorldName;
            public NBase.NObject.NFlyweight.Asset AssetFlyweight;
            /// <summary>
            /// Null when the world plays no music.
            /// </summary>
            public NBase.NObject.NFlyweight.Asset BgmAssetFlyweight;
            /// <summary>
            /// The registered world change strategy, or null when none is registered under its name.
            /// </summary>
            public IStrategy WorldChange;
            public bool Town;
            public bool PCHidden;
            public string ScreenFx;
            public string MaskFxTexture;
            public bool UseMapDiscription;
            public bool UseGrayFx;

            /// <summary>
            /// Each client world owns its logic world, and the logic world points back to it.
            /// </summary>
            public Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight Logic = new Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight();

            public BinaryFlyweight()
            {
                // Set in the constructor, so the back link exists before Deserialize fills either
                // side.
                this.Logic.pair = this;
            }

            /// <summary>
            /// Both read through to the logic part, so they hold whatever the logic Deserialize
            /// stored there.
            /// </summary>
            public bool EnableControl { get { return this.Logic.EnableControl; } }
            public bool UnlimitAutoPlay { get { return this.Logic.UnlimitAutoPlay; } }
        }

        public class Serializer : ISerializer
        {
            /// <summary>
            /// Each world is its client fields followed by its logic part; Deserialize mirrors this
            /// order.
            /// </summary>
            public void Serialize(AWriter writer)
            {
                foreach (AFlyweight aflyweight in Static.Instance.Container)
                {
                    Flyweight flyweight = aflyweight as Flyweight;
                    // Every write here has a read at the same position in Deserialize; adding,
                    // removing or reordering one on only one side shifts every later field of this
                    // world and of all worlds after it.
                    writer.Write(flyweight.Code.Value);
                    writer.Write(flyweight.Index.Value);
                    writer.Write(flyweight.WorldName.Value);
                    writer.Write(flyweight.Path.Value);
                    writer.Write(flyweight.BgmPath.Value);
                    // Stored by its name; Deserialize turns the name back into a strategy with
                    // WorldChangeRegister.Search.
                    writer.Write(flyweight.WorldChange.Text);
                    writer.Write(flyweight.Town.Value);
                    writer.Write(flyweight.PCHidden.Value);
                    writer.Write(flyweight.ScreenFx.Value);
                    writer.Write(flyweight.MaskFxTexture.Value);
                    writer.Write(flyweight.UseMapDiscription.Value);
                    writer.Write(flyweight.UseGrayFx.Value);
                    // The logic part follows UseGrayFx, so the logic reader starts right where the
                    // client fields end.
                    Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.Serialize(flyweight.Logic, writer);
                }
            }

            public void Deserialize(AReader reader)
            {
                // The stream holds no count; the loop stops only when a code read fails, so an
                // empty stream yields no worlds.
                while (true)
                {
                    // A fresh object per pass, already paired with its logic part; the one built
                    // when the code read fails is dropped.
                    BinaryFlyweight flyweight = new BinaryFlyweight();
                    // A failed read of the leading code marks the end of the data.
                    if (false == reader.Read(out flyweight.Code))
                    {
                        break;
                    }
                    reader.Read(out flyweight.Index);
                    reader.Read(out flyweight.WorldName);
                    string path;
                    // path is reused: the first read is the map path (Path), the second the music
                    // path (BgmPath), matching the write order.
                    reader.Read(out path);
                    flyweight.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(path, false);
                    reader.Read(out path);
                    flyweight.BgmAssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(path, true);
                    string worldChange;
                    reader.Read(out worldChange);
                    flyweight.WorldChange = Static.Instance.WorldChangeRegister.Search(worldChange);
                    reader.Read(out flyweight.Town);
                    reader.Read(out flyweight.PCHidden);
                    reader.Read(out flyweight.ScreenFx);
                    reader.Read(out flyweight.MaskFxTexture);
                    reader.Read(out flyweight.UseMapDiscription);
                    reader.Read(out flyweight.UseGrayFx);

                    // The logic part gets the client's code and index before its own fields are
                    // read, since the stream carries them at the front of the client fields.
                    flyweight.Logic.Code = flyweight.Code;
                    flyweight.Logic.Index = flyweight.Index;
                    Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.Deserialize(flyweight.Logic, reader);

                    // Stored under both keys, so a world can be found by code, as WorldGroup's
                    // elements do, or by index.
                    Static.Instance.BinaryContainer.Insert(flyweight.Code, flyweight);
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
            /// Built during type initialization, so the constructor below has registered the names
            /// and paired the containers before Instance returns.
            /// </summary>
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            /// <summary>
            /// The world change strategies by the names a world's WorldChange may hold; the game
            /// attaches one strategy to each name at start.
            /// </summary>
            public Register WorldChangeRegister = new Register();

            public BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }

            public Static() : base(new Extend())
            {
                // Reading the logic facade's Instance here initializes it first, so its container
                // exists before it is paired with this one.
                Container.Pair = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.Container;
                // These are the names a WorldChange may hold; Normal is the default every row gets
                // when its cell is empty.
                WorldChangeRegister.Regist("Normal");
                WorldChangeRegister.Regist("Elite");
                WorldChangeRegister.Regist("EliteStart");
                BinaryContainer = new BinaryContainer<BinaryFlyweight>();
                SetSerializer(new Serializer());
            }
        }
    }
}
