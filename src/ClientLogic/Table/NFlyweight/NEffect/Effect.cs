/*
 * Declares the client's effect table in its sheet form (Flyweight with Visual elements, each with
 * a DrawRect block) and in its runtime form, BinaryFlyweight. After each sheet row loads, Extend
 * parses every visual's Type and CurvedType, so a bad name fails at load. Serializer writes every
 * loaded row through BinaryFlyweight.Serialize and reads rows back through
 * BinaryFlyweight.Deserialize. At read-back, names turn into enum values, asset entries and draw
 * strategies from TypeRegister. Each read-back effect is stored in BinaryContainer both by code
 * and by its ushort Index, the key that activator effects search with.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using Index = Swift.Infra.NFlyweight.Index;

namespace ClientLogic.Table.NFlyweight.NEffect
{
    /// <summary>
    /// Effect table: an effect is a sound and a list of visual elements, each drawn by the strategy
    /// its DrawType names. Rows are loaded from the sheet, written to the binary stream and read
    /// back into BinaryFlyweight, which is what the game plays.
    /// </summary>
    public class Effect
    {
        /// <summary>
        /// Sheet block nested in every visual. Serialize writes its seven cells in declaration
        /// order, and Deserialize copies them into the struct of the same name.
        /// </summary>
        public class TDrawRect : SubFlyweight
        {
            public Integer Width;
            public Integer UpHeight;
            public Integer DownHeight;
            public Integer DrawWidthCount;
            public Integer DrawHeightCount;
            public Integer DrawInterval;
            public Integer RandomStartTimeLenth;

            public TDrawRect(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Width = new Integer("Width", this);
                UpHeight = new Integer("UpHeight", this);
                DownHeight = new Integer("DownHeight", this);
                DrawWidthCount = new Integer("DrawWidthCount", this);
                DrawHeightCount = new Integer("DrawHeightCount", this);
                DrawInterval = new Integer("DrawInterval", this);
                RandomStartTimeLenth = new Integer("RandomStartTimeLenth", this);

                // An effect drawn once at its position needs no area, so every cell may be empty.
                Width.SetDefault(0);
                UpHeight.SetDefault(0);
                DownHeight.SetDefault(0);
                DrawWidthCount.SetDefault(0);
                DrawHeightCount.SetDefault(0);
                DrawInterval.SetDefault(0);
                RandomStartTimeLenth.SetDefault(0);
            }
        }

        /// <summary>
        /// One visual of an effect; Type is the first column, so the list ends at the first
        /// element without one.
        /// </summary>
        public class VisualElement : AElement
        {
            /// <summary>
            /// Must parse as EVisualType. Extend checks it after the row loads, and Deserialize
            /// parses it again.
            /// </summary>
            public Text Type;
            /// <summary>
            /// The binary form stores this text. It becomes an asset entry only at read-back,
            /// through the asset container.
            /// </summary>
            public Text Path;
            public Text Animation;
            /// <summary>
            /// Resolved against TypeRegister. The default "None" is the first name registered
            /// there.
            /// </summary>
            public StrategyRef DrawType;
            public Integer DrawCount;
            public TDrawRect DrawRect;
            public Integer DelayTick;
            public Bool LayerBackward;
            public Text CurvedType;
            public Integer DefaultShotAngle;
            public Integer AttachPositionOffsetX;
            public Integer AttachPositionOffsetY;

            public VisualElement()
            {
                Type = new Text("Type", this);
                Path = new Text("Path", this);
                Animation = new Text("Animation", this);
                DrawType = new StrategyRef("DrawType", this, Static.Instance.TypeRegister);
                DrawCount = new Integer("DrawCount", this);
                DrawRect = new TDrawRect("DrawRect", this);
                DelayTick = new Integer("DelayTick", this);
                LayerBackward = new Bool("LayerBackward", this);
                CurvedType = new Text("CurvedType", this);
                DefaultShotAngle = new Integer("DefaultShotAngle", this);
                AttachPositionOffsetX = new Integer("AttachPositionOffsetX", this);
                AttachPositionOffsetY = new Integer("AttachPositionOffsetY", this);

                // A plain visual: drawn once, at once, in front, moving in a straight line.
                Animation.SetDefault(string.Empty);
                DrawType.SetDefault("None");
                DrawCount.SetDefault(1);
                DelayTick.SetDefault(0);
                LayerBackward.SetDefault(false);
                CurvedType.SetDefault("Linear");
                DefaultShotAngle.SetDefault(0);
                AttachPositionOffsetX.SetDefault(0);
                AttachPositionOffsetY.SetDefault(0);
            }
        }

        [Flyweight("Client.Effect")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// Read back as a ushort. It is the key of BinaryContainer's index lookup, which the
            /// activator table's effect elements use.
            /// </summary>
            public Index Index;
            public Code Code;
            public Bool HeavyEffect;
            public Text SoundPath;
            public Elements<VisualElement> Visual;

            public Flyweight()
            {
                Index = new Index("Index", this);
                Code = new Code("Code", this);
                HeavyEffect = new Bool("HeavyEffect", this);
                SoundPath = new Text("SoundPath", this);
                Visual = new Elements<VisualElement>("Visual", this);

                HeavyEffect.SetDefault(false);
                SoundPath.SetDefault(string.Empty);
            }
        }

        class Extend : IExtend
        {
            /// <summary>
            /// Type and CurvedType must name members of the enums; any other text fails the load
            /// of the row.
            /// </summary>
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                // Runs once for each loaded row, after its cells are read.
                foreach (VisualElement element in (flyweight as Flyweight).Visual)
                {
                    // Enum.Parse is case-sensitive and throws on unknown names and on an empty
                    // string, so Type must name a member exactly.
                    Enum.Parse(typeof(BinaryFlyweight.EVisualType), element.Type.Value);
                    // CurvedType defaults to "Linear", a member of ECurvedType, so an empty cell
                    // passes.
                    Enum.Parse(typeof(BinaryFlyweight.ECurvedType), element.CurvedType.Value);
                }
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }

        /// <summary>
        /// Runtime form. Names become enum values, assets and strategies when it is read back.
        /// </summary>
        public class BinaryFlyweight
        {
            /// <summary>
            /// The first type follows the agent; every other type is placed in the field.
            /// </summary>
            public enum EVisualType
            {
                Normal,
                Field,
                Shadow,
                Shot,
                CurvedShot,
                Lazer,
                Anchor,
                AnchorRoot,
                Stretch,
                Dash,
            }

            public enum ECurvedType
            {
                Linear,
                Missile,
                PingPong,
            }

            /// <summary>
            /// Held in a field rather than a property, so Deserialize can pass its members straight
            /// to out parameters. If DrawRect were a property, those calls would not compile.
            /// </summary>
            public struct TDrawRect
            {
                public int Width;
                public int UpHeight;
                public int DownHeight;
                public int DrawWidthCount;
                public int DrawHeightCount;
                public int DrawInterval;
                public int RandomStartTimeLenth;
            }

            public class VisualElement
            {
                public EVisualType eType;
                public ECurvedType eCurvedType;
                public string Animation;
                /// <summary>
                /// Looked up from the visual's Path through the asset container.
                /// </summary>
                public NBase.NObject.NFlyweight.Asset AssetFlyweight;
                /// <summary>
                /// The registered draw strategy, or null when none is registered under its name.
                /// </summary>
                public IStrategy DrawType;
                public int DrawCount;
                public TDrawRect DrawRect;
                /// <summary>
                /// Stored unsigned. Deserialize casts the int it reads.
                /// </summary>
                public uint DelayTick;
                public bool layerBackward;
                /// <summary>
                /// Read as an int and converted, so only whole values reach these floats; for
                /// example, 45 becomes 45f.
                /// </summary>
                public float DefaultShotAngle;
                public float AttachPositionOffsetX;
                public float AttachPositionOffsetY;
            }

            /// <summary>
            /// Read first. A failed read of it ends Deserialize.
            /// </summary>
            public ushort Index;
            public string Code;
            public bool HeavyEffect;
            /// <summary>
            /// Null when the effect has no sound.
            /// </summary>
            public NBase.NObject.NFlyweight.Asset SoundAsset;
            public List<VisualElement> Visual = new List<VisualElement>();

            /// <summary>
            /// Field order is the binary contract with Deserialize.
            /// </summary>
            public static void Serialize(Flyweight flyweight, AWriter writer)
            {
                writer.Write(flyweight.Index.Value);
                writer.Write(flyweight.Code.Value);
                writer.Write(flyweight.HeavyEffect.Value);
                writer.Write(flyweight.SoundPath.Value);
                writer.Write(flyweight.Visual.Count);
                foreach (Effect.VisualElement element in flyweight.Visual)
                {
                    // Type and CurvedType are written as text, and Deserialize parses them back
                    // into the enums.
                    writer.Write(element.Type.Value);
                    writer.Write(element.CurvedType.Value);
                    writer.Write(element.Path.Value);
                    writer.Write(element.Animation.Value);
                    // Writes the strategy's name, not the strategy, so the lookup happens at
                    // read-back.
                    writer.Write(element.DrawType.Text);
                    writer.Write(element.DrawCount.Value);
                    writer.Write(element.DrawRect.Width.Value);
                    writer.Write(element.DrawRect.UpHeight.Value);
                    writer.Write(element.DrawRect.DownHeight.Value);
                    writer.Write(element.DrawRect.DrawWidthCount.Value);
                    writer.Write(element.DrawRect.DrawHeightCount.Value);
                    writer.Write(element.DrawRect.DrawInterval.Value);
                    writer.Write(element.DrawRect.RandomStartTimeLenth.Value);
                    // Written as the int cell value, then read back as an int and cast to uint.
                    writer.Write(element.DelayTick.Value);
                    writer.Write(element.LayerBackward.Value);
                    writer.Write(element.DefaultShotAngle.Value);
                    writer.Write(element.AttachPositionOffsetX.Value);
                    writer.Write(element.AttachPositionOffsetY.Value);
                }
            }

            /// <summary>
            /// Returns null at the end of the stream.
            /// </summary>
            public static BinaryFlyweight Deserialize(AReader reader)
            {
                BinaryFlyweight flyweight = new BinaryFlyweight();
                if (false == reader.Read(out flyweight.Index))
                {
                    return null;
                }
                reader.Read(out flyweight.Code);
                reader.Read(out flyweight.HeavyEffect);
                string soundPath;
                reader.Read(out soundPath);
                // Insert gives null for an empty path, which is how "no sound" reads back.
                flyweight.SoundAsset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(soundPath, true);

                int count;
                reader.Read(out count);
                for (int i = 0; i < count; ++i)
                {
                    VisualElement element = new VisualElement();
                    string text;
                    reader.Read(out text);
                    // Extend checked these names when the sheet loaded, so a stream written by
                    // Serialize parses. Any other name throws here.
                    element.eType = (EVisualType)Enum.Parse(typeof(EVisualType), text);
                    reader.Read(out text);
                    element.eCurvedType = (ECurvedType)Enum.Parse(typeof(ECurvedType), text);
                    reader.Read(out text);
                    element.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(text, false);
                    reader.Read(out element.Animation);
                    reader.Read(out text);
                    element.DrawType = Static.Instance.TypeRegister.Search(text);
                    reader.Read(out element.DrawCount);
                    reader.Read(out element.DrawRect.Width);
                    reader.Read(out element.DrawRect.UpHeight);
                    reader.Read(out element.DrawRect.DownHeight);
                    reader.Read(out element.DrawRect.DrawWidthCount);
                    reader.Read(out element.DrawRect.DrawHeightCount);
                    reader.Read(out element.DrawRect.DrawInterval);
                    reader.Read(out element.DrawRect.RandomStartTimeLenth);
                    int value;
                    reader.Read(out value);
                    // In the default unchecked context, a stored -1 becomes 4294967295.
                    element.DelayTick = (uint)value;
                    reader.Read(out element.layerBackward);
                    reader.Read(out value);
                    element.DefaultShotAngle = value;
                    reader.Read(out value);
                    element.AttachPositionOffsetX = value;
                    reader.Read(out value);
                    element.AttachPositionOffsetY = value;
                    flyweight.Visual.Add(element);
                }
                return flyweight;
            }
        }

        public class Serializer : ISerializer
        {
            public void Serialize(AWriter writer)
            {
                // Writes every loaded row in container order, each with the layout of
                // BinaryFlyweight.Serialize.
                foreach (AFlyweight flyweight in Static.Instance.Container)
                {
                    BinaryFlyweight.Serialize(flyweight as Flyweight, writer);
                }
            }

            public void Deserialize(AReader reader)
            {
                // Each call reads one whole effect. The loop ends on the first null.
                for (BinaryFlyweight flyweight = BinaryFlyweight.Deserialize(reader); flyweight != null; flyweight = BinaryFlyweight.Deserialize(reader))
                {
                    // Indexed by code (which also lists it) and by index.
                    Static.Instance.BinaryContainer.Insert(flyweight.Code, flyweight);
                    // The ushort key that the activator table's effect elements search with
                    // through SearchIndex.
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
            /// The single shared instance, created by the static initializer.
            /// </summary>
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            /// <summary>
            /// The draw strategies by the names a visual's DrawType may hold; the game attaches one
            /// strategy to each name at start.
            /// </summary>
            public Register TypeRegister = new Register();

            public BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }

            public Static() : base(new Extend())
            {
                // Registered first. It is the visuals' default DrawType.
                TypeRegister.Regist("None");
                TypeRegister.Regist("Fall");
                TypeRegister.Regist("Land");
                TypeRegister.Regist("Spiral");
                TypeRegister.Regist("Tile");
                TypeRegister.Regist("LandHalf");
                // Stays empty until Serializer.Deserialize fills it by code and by index.
                BinaryContainer = new BinaryContainer<BinaryFlyweight>();
                SetSerializer(new Serializer());
            }
        }
    }
}
