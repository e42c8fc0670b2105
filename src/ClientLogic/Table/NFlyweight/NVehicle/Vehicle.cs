/*
 * Holds the vehicle table as sheet rows and as a binary stream. Flyweight holds a row's code,
 * index, chair flag and optional enter and jump effects, plus four element lists: frames, hidden
 * nodes, forced items and animations. Serializer.Serialize writes each row's scalars, then each
 * list as a count followed by its entries. Deserialize rebuilds BinaryFlyweight records from that
 * stream: it resolves node names through XmlData.CharacterSetting, registers frame resources as
 * assets, looks up image data by code, and keeps forced items as codes until first use. Each
 * record is registered in Static's binary container by code and by index; effect indices are
 * resolved on every property access.
 */
using ClientLogic.NXml;
using ClientLogic.NXml.NCharacter;
using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using System.Collections.Generic;
using Index = Swift.Infra.NFlyweight.Index;

namespace ClientLogic.Table.NFlyweight.NVehicle
{
    /// <summary>
    /// Vehicles: the sprite frames drawn on character nodes, the nodes the vehicle hides, the
    /// items a rider is forced to wear, and the rider's animation for each vehicle animation.
    /// </summary>
    public class Vehicle
    {
        /// <summary>
        /// A sprite on a character node; the first frame is the vehicle's base.
        /// </summary>
        public class FrameElement : AElement
        {
            public Text Node;
            public Text Resource;
            public Text ImgData;

            public FrameElement()
            {
                Node = new Text("Node", this);
                Resource = new Text("Resource", this);
                ImgData = new Text("ImgData", this);
                // With an empty default, a frame that leaves ImgData unset is written as an empty
                // string, and Deserialize turns that into a null ImgData.
                ImgData.SetDefault(string.Empty);
            }
        }

        public class NodeElement : AElement
        {
            public Text Node;

            public NodeElement()
            {
                Node = new Text("Node", this);
            }
        }

        public class ItemElement : AElement
        {
            public Text Item;

            public ItemElement()
            {
                Item = new Text("Item", this);
            }
        }

        public class AnimationElement : AElement
        {
            public Text Name;
            public Text PassengerAnim;

            public AnimationElement()
            {
                Name = new Text("Name", this);
                PassengerAnim = new Text("PassengerAnim", this);
            }
        }

        [Flyweight("Client.Vehicle")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;
            /// <summary>
            /// A chair: every shown sprite moves the rider, and its animation is always "Effect".
            /// </summary>
            public Bool Chair;
            public IndexRef<NEffect.Effect.Flyweight> EnterFx;
            public IndexRef<NEffect.Effect.Flyweight> JumpFx;
            public Elements<FrameElement> Frame;
            public Elements<NodeElement> VisualOff;
            public Elements<ItemElement> ForcingItem;
            public Elements<AnimationElement> Animation;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                Chair = new Bool("Chair", this);
                EnterFx = new IndexRef<NEffect.Effect.Flyweight>("EnterFx", this);
                JumpFx = new IndexRef<NEffect.Effect.Flyweight>("JumpFx", this);
                Frame = new Elements<FrameElement>("Frame", this);
                VisualOff = new Elements<NodeElement>("VisualOff", this);
                ForcingItem = new Elements<ItemElement>("ForcingItem", this);
                Animation = new Elements<AnimationElement>("Animation", this);

                // Both effect references may be unset, and Serialize writes an unset one as index
                // 0.
                Chair.SetDefault(false);
                EnterFx.SetNullable();
                JumpFx.SetNullable();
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

        /// <summary>
        /// The read form of a FrameElement: node and resource are already resolved to objects, not
        /// names.
        /// </summary>
        public class BinaryFrame
        {
            public CharacterSetting.Node NodeFlyweight;
            public NBase.NObject.NFlyweight.Asset AssetFlyweight;
            /// <summary>
            /// Null when the frame names no image data.
            /// </summary>
            public NItemLayer.ImgData.BinaryFlyweight ImgData;
        }

        public class BinaryForcingItem
        {
            public string ItemCode;
            private NItem.Item.BinaryFlyweight item;

            public NItem.Item.BinaryFlyweight Item
            {
                get
                {
                    // The lookup runs on first access and its result is cached; if the search
                    // returns null, the next access searches again.
                    if (item == null)
                        item = NItem.Item.Static.Instance.BinaryContainer.SearchCode(ItemCode);
                    return item;
                }
            }
        }

        public class BinaryAnimation
        {
            /// <summary>
            /// The animation the rider plays meanwhile.
            /// </summary>
            public string PassengerAnim;
        }

        /// <summary>
        /// The runtime record built by Deserialize, reachable from Static.Instance.BinaryContainer
        /// by Code or by Index.
        /// </summary>
        public class BinaryFlyweight
        {
            public string Code;
            public ushort Index;
            public bool Chair;
            /// <summary>
            /// 0 when the vehicle has no enter effect.
            /// </summary>
            public ushort EnterFxIndex;
            /// <summary>
            /// 0 when the vehicle has no jump effect.
            /// </summary>
            public ushort JumpFxIndex;
            public List<BinaryFrame> FrameElements = new List<BinaryFrame>();
            /// <summary>
            /// The character nodes this vehicle hides, resolved from the VisualOff names.
            /// </summary>
            public List<CharacterSetting.Node> VisualOffNodeList = new List<CharacterSetting.Node>();
            public List<BinaryForcingItem> ForcingItems = new List<BinaryForcingItem>();
            /// <summary>
            /// Keyed by the vehicle animation's Name; each value gives the rider's animation for
            /// it.
            /// </summary>
            public Dictionary<string, BinaryAnimation> AnimationTree = new Dictionary<string, BinaryAnimation>();

            /// <summary>
            /// The first frame, or null for a vehicle without frames.
            /// </summary>
            public BinaryFrame BaseFrame
            {
                get { return (0 < FrameElements.Count) ? FrameElements[0] : null; }
            }

            public NEffect.Effect.BinaryFlyweight EnterFx
            {
                // Searched on every access rather than cached; an index of 0 marks a vehicle with
                // no enter effect.
                get { return NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(EnterFxIndex); }
            }

            public NEffect.Effect.BinaryFlyweight JumpFx
            {
                get { return NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(JumpFxIndex); }
            }
        }

        public class Serializer : ISerializer
        {
            /// <summary>
            /// Each list is written as its count followed by its entries; Deserialize mirrors this
            /// order.
            /// </summary>
            public void Serialize(AWriter writer)
            {
                foreach (AFlyweight aflyweight in Static.Instance.Container)
                {
                    Flyweight flyweight = aflyweight as Flyweight;
                    writer.Write(flyweight.Code.Value);
                    writer.Write(flyweight.Index.Value);
                    writer.Write(flyweight.Chair.Value);
                    // A vehicle without an enter effect is written as index 0.
                    writer.Write(flyweight.EnterFx.Flyweight == null ? (ushort)0 : flyweight.EnterFx.Value);
                    // The jump effect follows the same rule: an unset reference is written as 0.
                    writer.Write(flyweight.JumpFx.Flyweight == null ? (ushort)0 : flyweight.JumpFx.Value);

                    // The count lets Deserialize know how many entries follow. For example, 2
                    // frames, 1 hidden node, no items and 3 animations give: 2, six frame strings,
                    // 1, one node name, 0, 3, then six animation strings.
                    writer.Write(flyweight.Frame.Count);
                    foreach (FrameElement element in flyweight.Frame)
                    {
                        writer.Write(element.Node.Value);
                        writer.Write(element.Resource.Value);
                        // An unset ImgData is written as the empty default, which Deserialize
                        // reads back as null.
                        writer.Write(element.ImgData.Value);
                    }
                    writer.Write(flyweight.VisualOff.Count);
                    foreach (NodeElement element in flyweight.VisualOff)
                    {
                        writer.Write(element.Node.Value);
                    }
                    writer.Write(flyweight.ForcingItem.Count);
                    foreach (ItemElement element in flyweight.ForcingItem)
                    {
                        writer.Write(element.Item.Value);
                    }
                    writer.Write(flyweight.Animation.Count);
                    foreach (AnimationElement element in flyweight.Animation)
                    {
                        writer.Write(element.Name.Value);
                        writer.Write(element.PassengerAnim.Value);
                    }
                }
            }

            /// <summary>
            /// Nodes are looked up in the character setting, which must be read before the tables.
            /// </summary>
            public void Deserialize(AReader reader)
            {
                while (true)
                {
                    BinaryFlyweight flyweight = new BinaryFlyweight();
                    // A failed Code read marks the end of the stream and ends the loop; the later
                    // reads in each record are not tested.
                    if (false == reader.Read(out flyweight.Code))
                    {
                        break;
                    }
                    reader.Read(out flyweight.Index);
                    reader.Read(out flyweight.Chair);
                    reader.Read(out flyweight.EnterFxIndex);
                    reader.Read(out flyweight.JumpFxIndex);

                    // count and text are reused by all four list sections that follow.
                    int count;
                    string text;
                    reader.Read(out count);
                    for (int i = 0; i < count; ++i)
                    {
                        BinaryFrame frame = new BinaryFrame();
                        reader.Read(out text);
                        frame.NodeFlyweight = XmlData.CharacterSetting.SearchNode(text);
                        reader.Read(out text);
                        frame.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(text, false);
                        reader.Read(out text);
                        // An empty code means the frame has no image data, so no search is made.
                        frame.ImgData = string.IsNullOrEmpty(text) ? null : NItemLayer.ImgData.Static.Instance.BinaryContainer.SearchCode(text);
                        flyweight.FrameElements.Add(frame);
                    }
                    reader.Read(out count);
                    for (int i = 0; i < count; ++i)
                    {
                        reader.Read(out text);
                        flyweight.VisualOffNodeList.Add(XmlData.CharacterSetting.SearchNode(text));
                    }
                    reader.Read(out count);
                    for (int i = 0; i < count; ++i)
                    {
                        BinaryForcingItem item = new BinaryForcingItem();
                        // Only the code is kept. The item is looked up through the Item property
                        // on first use, so the item table is not consulted during this read.
                        reader.Read(out item.ItemCode);
                        flyweight.ForcingItems.Add(item);
                    }
                    reader.Read(out count);
                    for (int i = 0; i < count; ++i)
                    {
                        BinaryAnimation animation = new BinaryAnimation();
                        reader.Read(out text);
                        reader.Read(out animation.PassengerAnim);
                        // A repeated animation name throws.
                        flyweight.AnimationTree.Add(text, animation);
                    }

                    // Registered by code and by index only.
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
