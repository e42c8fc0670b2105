/*
 * Defines the client-side customization tables (body, cloth, customize set, ear and face), each
 * with sheet-loaded flyweights reached through a Static facade singleton. Body, Ear and Face also
 * have a Serializer. It writes each row's client fields followed by the matching Logic record. On
 * reading, it rebuilds BinaryFlyweight objects and registers each one by code and by index in both
 * the client and Logic binary containers. Reading must consume fields in exactly the order they
 * were written, because the Logic part is read from the same reader right after the client fields.
 * Ear resolves its references in a separate Link pass. Body and Face resolve parts sets lazily on
 * first property access, and Face looks up lens colors while reading.
 */
using System.Collections.Generic;

using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;

using ClientLogic.Table.NFlyweight.NCharacter;
using ClientLogic.Table.NFlyweight.NItem;

using Logic.NTable.NFlyweight.NCustomize;

namespace ClientLogic.Table.NFlyweight.NCustomize
{
    ///<summary>
    ///캐릭터 커스터마이즈 바디 모양
    ///</summary>
    public class Body
    {
        public Body() { }

        /// <summary>
        /// Sheet row for one body shape, holding a code, an index, a resource path and a parts set
        /// referenced by code.
        /// </summary>
        [Flyweight("Client.Body")]
        public class Flyweight : AFlyweight
        {
            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                ResourcePath = new Text("ResourcePath", this);
                PartsSet = new CodeRef<PartsSet.Flyweight>("PartsSet", this);
            }
            /// <summary>
            /// Returns the paired Logic-side Body flyweight, or null when pair is unset or of
            /// another type, because of the as cast.
            /// </summary>
            public Logic.NTable.NFlyweight.NCustomize.Body.Flyweight Logic 
            {
                get { return pair as Logic.NTable.NFlyweight.NCustomize.Body.Flyweight; }
            }
            public Code Code;
            public Index Index;

            public CodeRef<PartsSet.Flyweight> PartsSet;

            public Text ResourcePath;
            /// <summary>
            /// Not a sheet column. It is filled in OnAfterLoad from ResourcePath.
            /// </summary>
            public NBase.NObject.NFlyweight.Asset AssetFlyweight;
        }
        class Extend : IExtend
        {
            public Extend() { }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                // As each row loads, the resource path is inserted into the shared asset container
                // and whatever Insert returns is kept on the row.
                var self = flyweight as Flyweight;
                self.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(self.ResourcePath.Value);
            }
            public void OnAfterLink() { }
            public void OnAfterValidate() { }
        }

        ///<summary>
        ///출력 전용
        ///</summary>
        public class BinaryFlyweight
        {
            /// <summary>
            /// Runtime form of a body read back from the binary stream. PartsSet holds the parts
            /// set's index, which is 0 when the sheet row had no parts-set reference.
            /// </summary>
            public string Code;
            public ushort Index;
            public ushort PartsSet;
            public NBase.NObject.NFlyweight.Asset AssetFlyweight;

            /// <summary>
            /// Each client object creates its own Logic counterpart, and the constructor points
            /// that counterpart's pair back at this object so each can reach the other.
            /// </summary>
            public Logic.NTable.NFlyweight.NCustomize.Body.BinaryFlyweight Logic = new Logic.NTable.NFlyweight.NCustomize.Body.BinaryFlyweight();
            public BinaryFlyweight()
            {
                Logic.pair = this;
            }

            PartsSet.BinaryFlyweight binaryPartsSet;
            public PartsSet.BinaryFlyweight BinaryPartsSet
            {
                get
                {
                    // Resolved lazily from PartsSet's IndexTree. If the index is not in the tree,
                    // TryGetValue leaves the field null and the lookup repeats on the next access.
                    if (binaryPartsSet == null)
                        ClientLogic.Table.NFlyweight.NItem.PartsSet.Static.Instance.IndexTree.TryGetValue(PartsSet, out binaryPartsSet);

                    return binaryPartsSet;
                }
            }
        }

        ///<summary>
        ///직렬화
        ///</summary>
        public class Serializer : ISerializer
        {
            public Serializer() { }

            /// <summary>
            /// For each Body row, writes the code, index, parts-set index and resource path, then
            /// appends the Logic record for the same row. Deserialize must read the fields in this
            /// same order.
            /// </summary>
            public void Serialize(AWriter writer)
            {
                foreach (var f in Static.Instance.Container)
                {
                    var flyweight = f as Flyweight;
                    
                    var code = flyweight.Code.Value;
                    var index = flyweight.Index.Value;
                    // A missing parts-set reference is written as index 0.
                    var partsSetIndex = flyweight.PartsSet.Flyweight == null ? (ushort)0 : flyweight.PartsSet.Flyweight.Index.Value;
                    var resourcePath = flyweight.ResourcePath.Value;

                    writer.Write(code);
                    writer.Write(index);
                    writer.Write(partsSetIndex);
                    writer.Write(resourcePath);

                    Logic.NTable.NFlyweight.NCustomize.Body.BinaryFlyweight.Serialize(flyweight.Logic, writer);
                }
            }

            /// <summary>
            /// Reads records until the Read for the next code returns false. For each record it
            /// builds a BinaryFlyweight and fills its fields in the order Serialize wrote them.
            /// </summary>
            public void Deserialize(AReader reader)
            {
                while (true)
                {
                    string code;
                    var isEnd = reader.Read(out code);
                    if (isEnd == false) break;

                    ushort index;
                    ushort partsSetIndex;
                    string resourcePath;

                    var flyweight = new BinaryFlyweight();
                    reader.Read(out index);
                    reader.Read(out partsSetIndex);
                    reader.Read(out resourcePath);

                    flyweight.Code = code;
                    flyweight.Index = index;
                    flyweight.PartsSet = partsSetIndex;
                    // Rebuilds the asset entry from the stored path, the same way OnAfterLoad does
                    // on the sheet side.
                    flyweight.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(resourcePath);

                    // 논리 로드
                    flyweight.Logic.Code = flyweight.Code;
                    flyweight.Logic.Index = flyweight.Index;
                    // Reads the Logic record that Serialize appended after the client fields, so
                    // it must come after the four reads above.
                    Logic.NTable.NFlyweight.NCustomize.Body.BinaryFlyweight.Deserialize(flyweight.Logic, reader);

                    // Each record is registered twice, by code and by index, in the client
                    // container. The paired Logic object is registered the same two ways in the
                    // Logic container.
                    Static.Instance.BinaryContainer.Insert(flyweight.Code, flyweight);
                    Static.Instance.BinaryContainer.Insert(flyweight.Index, flyweight);

                    Logic.NTable.NFlyweight.NCustomize.Body.Static.Instance.BinaryContainer.Insert(flyweight.Code, flyweight.Logic);
                    Logic.NTable.NFlyweight.NCustomize.Body.Static.Instance.BinaryContainer.Insert(flyweight.Index, flyweight.Logic);
                }
            }


            /// <summary>
            /// Body needs no link pass, because its parts set is resolved lazily in BinaryPartsSet.
            /// </summary>
            public void Link() { }
            public void Validate() { }
        }

        public class Static : Facade<Flyweight>
        {
            public Static() : base(new Extend()) 
            {
                // Pairs this container with the Logic Body container. Reading the Logic Instance
                // here also creates that singleton if it does not exist yet.
                Container.Pair = Logic.NTable.NFlyweight.NCustomize.Body.Static.Instance.Container;
                BinaryContainer = new BinaryContainer<BinaryFlyweight>();
                SetSerializer(new Serializer());
            }

            static Static instance = null;
            public static Static Instance
            {
                get
                {
                    if (instance == null) instance = new Static();
                    return instance;
                }
            }
            public BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }
        }
    }

    ///<summary>
    ///캐릭터 커스터마이즈 의상 정보
    ///</summary>
    public class Cloth 
    {
        public Cloth() { }

        /// <summary>
        /// Cloth rows define no fields here, and the Extend hooks do nothing.
        /// </summary>
        [Flyweight("Client.Cloth")]
        public class Flyweight : AFlyweight
        {

        }
        class Extend : IExtend
        {
            public Extend() { }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }
            public void OnAfterLink() { }
            public void OnAfterValidate() { }
        }

        public class Static : Facade<Flyweight>
        {
            public Static() : base(new Extend()) { }

            static Static instance = null;
            public static Static Instance
            {
                get
                {
                    if (instance == null) instance = new Static();
                    return instance;
                }
            }
        }
    }

    public class CustomizeSet
    {
        public CustomizeSet() { }

        [Flyweight("Client.CustomizeSet")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// One entry of CustomList, holding a single code stored as text.
            /// </summary>
            public class CustomCode : AElement
            {
                public Text Code;
                public CustomCode()
                {
                    Code = new Text("Code", this);
                }
            }


            /// <summary>
            /// Race is checked against the Race table in OnAfterValidate, while CustomList entries
            /// are not checked.
            /// </summary>
            public Code Race;
            public Elements<CustomCode> CustomList;

            public Flyweight()
            {
                Race = new Code("Race", this);
                CustomList = new Elements<CustomCode>("CustomList", this);
            }
        }
        class Extend : IExtend
        {
            public Extend() { }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }
            public void OnAfterLink() { }
            public void OnAfterValidate() 
            {
                // Scans every row of this table each time the hook is called. It reports a
                // validation failure naming the row's Race code whenever the Race table has no row
                // with that code.
                foreach (var f in Static.Instance.Container)
                {
                    var flyweight = f as Flyweight;
                    var raceFlyweight = NCharacter.Race.Static.Instance.Container.SearchCode(flyweight.Race.Value);
                    if (raceFlyweight == null)
                        Swift.Infra.NSheet.Static.Error.ValidateFail("ClientLogic.CustomizeSet / Race : " + flyweight.Race.Value + " / is wrong");
                }
            }
        }

        public class Static : Facade<Flyweight>
        {
            public Static() : base(new Extend()) { }

            /// <summary>
            /// Unlike the other tables here, this singleton is created by the static field
            /// initializer instead of on first access.
            /// </summary>
            static Static instance = new Static();
            public static Static Instance
            {
                get { return instance; }
            }
        }
    }

    ///<summary>
    ///캐릭터 커스터마이즈 귀 정보
    ///</summary>
    public class Ear
    {
        public Ear() { }

        /// <summary>
        /// One ear variant, holding the body it applies to and an optional parts set.
        /// </summary>
        public class Element : AElement
        {
            public Element()
            {
                Body = new CodeRef<Body.Flyweight>("Body", this);
                PartsSet = new CodeRef<PartsSet.Flyweight>("PartsSet", this);
                // Only PartsSet is marked nullable, and Body has no such setting.
                PartsSet.SetNullable();
            }

            public CodeRef<Body.Flyweight> Body;
            // 귀가 몸을 가리는 기능
            public CodeRef<PartsSet.Flyweight> PartsSet;
        }

        [Flyweight("Client.Ear")]
        public class Flyweight : AFlyweight
        {
            public Flyweight()
            {
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
                Index = new Index("Index", this);
                Language = new Text("Language", this);
                List = new Elements<Element>("List", this);
            }
            /// <summary>
            /// Returns the paired Logic-side Ear flyweight, or null when pair is unset or of
            /// another type.
            /// </summary>
            public Logic.NTable.NFlyweight.NCustomize.Ear.Flyweight Logic
            {
                get { return pair as Logic.NTable.NFlyweight.NCustomize.Ear.Flyweight; }
            }

            public Code Code;
            public Index Index;
            public Text Language;
            public Elements<Element> List;
        }
        class Extend : IExtend
        {
            public Extend() { }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }
            public void OnAfterLink() { }
            public void OnAfterValidate() { }
        }

        /// <summary>
        /// Stream form of one Ear element. bodyIndex and partsSetCode both hold Index values, with
        /// 0 meaning no reference. Body and BinaryPartsSet stay null until Link runs.
        /// </summary>
        public class BinaryElement
        {
            public ushort bodyIndex;
            public ushort partsSetCode;
            // Extends
            public Body.BinaryFlyweight Body;
            public PartsSet.BinaryFlyweight BinaryPartsSet;

            public BinaryElement() { }

            public static void Serialize(Element flyweight, AWriter writer)
            {
                // A missing body or parts set is written as 0.
                var bodyIndex = flyweight.Body.Flyweight == null ? (ushort)0 : flyweight.Body.Flyweight.Index.Value;
                var partsSetCode = flyweight.PartsSet.Flyweight == null ? (ushort)0 : flyweight.PartsSet.Flyweight.Index.Value;
                writer.Write(bodyIndex);
                writer.Write(partsSetCode);
            }
            public static BinaryElement Deserialize(AReader reader)
            {
                ushort bodyIndex;
                reader.Read(out bodyIndex);
                ushort partsSetCode;
                reader.Read(out partsSetCode);

                var flyweight = new BinaryElement()
                {
                    bodyIndex = bodyIndex,
                    partsSetCode = partsSetCode
                };
                return flyweight;
            }

            /// <summary>
            /// Needs the Body binary container and PartsSet's IndexTree to be filled first. If the
            /// parts-set index is unknown, TryGetValue sets BinaryPartsSet to null.
            /// </summary>
            public static void Link(BinaryElement flyweight)
            {
                flyweight.Body = ClientLogic.Table.NFlyweight.NCustomize.Body.Static.Instance.BinaryContainer.SearchIndex(flyweight.bodyIndex);
                PartsSet.Static.Instance.IndexTree.TryGetValue(flyweight.partsSetCode, out flyweight.BinaryPartsSet);
            }
        }

        ///<summary>
        ///출력 전용
        ///</summary>
        public class BinaryFlyweight
        {
            public string Code;
            public ushort Index;
            public string Language;

            public Logic.NTable.NFlyweight.NCustomize.Ear.BinaryFlyweight Logic = new Logic.NTable.NFlyweight.NCustomize.Ear.BinaryFlyweight();
            public BinaryFlyweight()
            {
                Logic.pair = this;
                ElementTree = new Dictionary<ushort, BinaryElement>();
            }

            public Dictionary<ushort, BinaryElement> ElementTree { get; private set; }
            /// <summary>
            /// A null body maps to key 0, which is the key Serialize wrote for elements without a
            /// body. For example, a body with Index 3 returns the parts set linked to the element
            /// stored under 3. The result is null when no such element exists or Link has not run
            /// yet.
            /// </summary>
            public PartsSet.BinaryFlyweight SearchPartsSet(Body.BinaryFlyweight bodyFlyweight)
            {
                var lookUpKey = bodyFlyweight == null ? (ushort)0 : bodyFlyweight.Index;

                BinaryElement element;
                var isFind = ElementTree.TryGetValue(lookUpKey, out element);
                if (isFind == false)
                    return null;

                return element.BinaryPartsSet;
            }
        }

        public class Serializer : ISerializer
        {
            public Serializer() { }

            /// <summary>
            /// For each row, writes the code, index, language, element count, each element's two
            /// ushorts, and then the Logic record.
            /// </summary>
            public void Serialize(AWriter writer)
            {
                foreach (var f in Static.Instance.Container)
                {
                    var flyweight = f as Flyweight;

                    var code = flyweight.Code.Value;
                    var index = flyweight.Index.Value;
                    var language = flyweight.Language.Value;

                    writer.Write(code);
                    writer.Write(index);
                    writer.Write(language);

                    var listCount = flyweight.List.Count;
                    // The element count tells Deserialize how many element pairs to read before
                    // the Logic record starts.
                    writer.Write(listCount);

                    foreach (var item in flyweight.List)
                    {
                        BinaryElement.Serialize(item, writer);
                    }

                    // 논리 직렬화
                    Logic.NTable.NFlyweight.NCustomize.Ear.BinaryFlyweight.Serialize(flyweight.Logic, writer);
                }
            }

            /// <summary>
            /// Uses the same end-of-stream loop as Body. Elements are read between the language and
            /// the Logic record.
            /// </summary>
            public void Deserialize(AReader reader)
            {
                while (true)
                {
                    string code;
                    var isEnd = reader.Read(out code);
                    if (isEnd == false) break;

                    ushort index;
                    string language;

                    reader.Read(out index);
                    reader.Read(out language);
                    var flyweight = new BinaryFlyweight();
                    flyweight.Code = code;
                    flyweight.Index = index;
                    flyweight.Language = language;

                    var listCount = 0;
                    reader.Read(out listCount);
                    for (int j = 0; j < listCount; j++)
                    {
                        var element = BinaryElement.Deserialize(reader);
                        // Elements are keyed by body index. Dictionary.Add throws
                        // ArgumentException on a repeated key, for example when two elements in
                        // one row both lack a body and so both have key 0.
                        flyweight.ElementTree.Add(element.bodyIndex, element);
                    }

                    // 어트리뷰트 로드
                    flyweight.Logic.Code = flyweight.Code;
                    flyweight.Logic.Index = flyweight.Index;
                    // The Logic record follows the elements in the stream, so it is read only
                    // after the whole list.
                    Logic.NTable.NFlyweight.NCustomize.Ear.BinaryFlyweight.Deserialize(flyweight.Logic, reader);

                    Static.Instance.BinaryContainer.Insert(flyweight.Code, flyweight);
                    Static.Instance.BinaryContainer.Insert(flyweight.Index, flyweight);

                    Logic.NTable.NFlyweight.NCustomize.Ear.Static.Instance.BinaryContainer.Insert(flyweight.Code, flyweight.Logic);
                    Logic.NTable.NFlyweight.NCustomize.Ear.Static.Instance.BinaryContainer.Insert(flyweight.Index, flyweight.Logic);
                }
            }


            /// <summary>
            /// Must run after Deserialize has filled both the Ear and Body binary containers. It
            /// resolves the Body and parts set of every element in every ear.
            /// </summary>
            public void Link()
            {
                foreach (var flyweight in Static.Instance.BinaryContainer)
                {
                    foreach (var element in flyweight.ElementTree)
                    {
                        BinaryElement.Link(element.Value);
                    }
                }
            }
            public void Validate() { }
        }
        public class Static : Facade<Flyweight>
        {
            public Static() : base(new Extend()) 
            {
                // Pairs this container with the Logic Ear container. Reading the Logic Instance
                // here creates that singleton if needed.
                Container.Pair = Logic.NTable.NFlyweight.NCustomize.Ear.Static.Instance.Container;
                BinaryContainer = new BinaryContainer<BinaryFlyweight>();
                SetSerializer(new Serializer());
            }

            static Static instance = null;
            public static Static Instance
            {
                get
                {
                    if (instance == null) instance = new Static();
                    return instance;
                }
            }
            public BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }
        }
    }

    ///<summary>
    ///캐릭터 커스터마이즈 얼굴 정보
    ///</summary>
    public class Face
    {
        public Face() { }

        /// <summary>
        /// One face variant, holding a lens color, a parts set and its own language text, which
        /// defaults to the empty string.
        /// </summary>
        public class Element : AElement
        {
            public Element()
            {
                LensColor = new CodeRef<LensColor.Flyweight>("LensColor", this);
                PartsSet = new CodeRef<PartsSet.Flyweight>("PartsSet", this);
                Language = new Text("Language", this);
                Language.SetDefault(string.Empty);
            }
            public CodeRef<LensColor.Flyweight> LensColor;
            public CodeRef<PartsSet.Flyweight> PartsSet;
            public Text Language;
        }

        [Flyweight("Client.Face")]
        public class Flyweight : AFlyweight
        {
            public Flyweight()
            {
                Index = new Index("Index", this);
                Code = new Code("Code", this);
                Language = new Text("Language", this);
                List = new Elements<Element>("List", this);
            }

            public Code Code;
            public Index Index;
            public Text Language;
            public Logic.NTable.NFlyweight.NCustomize.Face.Flyweight Logic
            {
                get { return pair as Logic.NTable.NFlyweight.NCustomize.Face.Flyweight; }
            }

            public Elements<Element> List;
        }
        class Extend : IExtend
        {
            public Extend() { }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }
            public void OnAfterLink() { }
            public void OnAfterValidate() { }
        }

        /// <summary>
        /// Runtime face whose elements are keyed by the resolved LensColor flyweight object rather
        /// than by an index.
        /// </summary>
        public class BinaryFlyweight
        {
            public string Code;
            public ushort Index;
            public string Language;

            public class Element
            {
                public LensColor.Flyweight LensColor;
                public string Language;
                public ushort BinaryPartsSetIndex;
                // Extends
                private PartsSet.BinaryFlyweight binaryPartsSet;
                public PartsSet.BinaryFlyweight BinaryPartsSet
                {
                    get
                    {
                        // Uses the same lazy lookup as Body's BinaryPartsSet. An unknown index
                        // leaves the field null and the lookup repeats on the next access.
                        if(binaryPartsSet == null)
                            PartsSet.Static.Instance.IndexTree.TryGetValue(BinaryPartsSetIndex, out binaryPartsSet);

                        return binaryPartsSet;
                    }
                }
            }

            public Logic.NTable.NFlyweight.NCustomize.Face.BinaryFlyweight Logic = new Logic.NTable.NFlyweight.NCustomize.Face.BinaryFlyweight();
            public BinaryFlyweight()
            {
                Logic.pair = this;
                ElementTree = new Dictionary<LensColor.Flyweight, Element>();
            }

            public Dictionary<LensColor.Flyweight, Element> ElementTree { get; private set; }
            /// <summary>
            /// Finds the element by lens-color object. A null argument makes Dictionary.TryGetValue
            /// throw ArgumentNullException, and an unknown color returns null.
            /// </summary>
            public PartsSet.BinaryFlyweight SearchPartsSet(LensColor.Flyweight lensColorFlyweight)
            {
                Element element;
                var isFind = ElementTree.TryGetValue(lensColorFlyweight, out element);
                if (isFind == false)
                    return null;

                return element.BinaryPartsSet;
            }
        }

        public class Serializer : ISerializer
        {
            public Serializer() { }

            /// <summary>
            /// For each row, writes the code, index, language and element count. Then, for each
            /// element, it writes the lens color value, the element language and the parts-set
            /// index (0 if none). The Logic record comes last.
            /// </summary>
            public void Serialize(AWriter writer)
            {
                foreach (var f in Static.Instance.Container)
                {
                    var flyweight = f as Flyweight;

                    var code = flyweight.Code.Value;
                    var index = flyweight.Index.Value;
                    var language = flyweight.Language.Value;

                    writer.Write(code);
                    writer.Write(index);
                    writer.Write(language);

                    var listCount = flyweight.List.Count;
                    writer.Write(listCount);

                    foreach (var item in flyweight.List)
                    {
                        // The lens color is written as its reference value and read back as a code
                        // passed to SearchCode.
                        var lensColor = item.LensColor.Value;
                        var elementLanguage = item.Language.Value;
                        var partsSetIndex = item.PartsSet.Flyweight == null ? (ushort)0 : item.PartsSet.Flyweight.Index.Value;

                        writer.Write(lensColor);
                        writer.Write(elementLanguage);
                        writer.Write(partsSetIndex);
                    }

                    // 논리 직렬화
                    Logic.NTable.NFlyweight.NCustomize.Face.BinaryFlyweight.Serialize(flyweight.Logic, writer);
                }
            }

            public void Deserialize(AReader reader)
            {
                while (true)
                {
                    string code;
                    var isEnd = reader.Read(out code);
                    if (isEnd == false) break;

                    ushort index;
                    string language;

                    reader.Read(out index);
                    reader.Read(out language);
                    var flyweight = new BinaryFlyweight();
                    flyweight.Code = code;
                    flyweight.Index = index;
                    flyweight.Language = language;

                    var listCount = 0;
                    reader.Read(out listCount);
                    for (int j = 0; j < listCount; j++)
                    {
                        var element = new BinaryFlyweight.Element();

                        string lensColorCode;
                        reader.Read(out lensColorCode);
                        string elementLanguage;
                        reader.Read(out elementLanguage);
                        ushort partsSetIndex;
                        reader.Read(out partsSetIndex);

                        // Lens colors are resolved while reading, so the LensColor table must
                        // already be loaded. If SearchCode gives null, the Add below throws
                        // ArgumentNullException for the null key.
                        element.LensColor = LensColor.Static.Instance.Container.SearchCode(lensColorCode);
                        element.Language = elementLanguage;
                        element.BinaryPartsSetIndex = partsSetIndex;

                        // Two elements in one row with the same lens color make Add throw
                        // ArgumentException.
                        flyweight.ElementTree.Add(element.LensColor, element);
                    }
                    // Unlike Body and Ear, the client entry is registered before the Logic record
                    // is read.
                    Static.Instance.BinaryContainer.Insert(flyweight.Code, flyweight);
                    Static.Instance.BinaryContainer.Insert(flyweight.Index, flyweight);

                    // 어트리뷰트 로드
                    flyweight.Logic.Code = flyweight.Code;
                    flyweight.Logic.Index = flyweight.Index;
                    // Reads the Logic record that follows this row's elements in the stream.
                    Logic.NTable.NFlyweight.NCustomize.Face.BinaryFlyweight.Deserialize(flyweight.Logic, reader);

                    Logic.NTable.NFlyweight.NCustomize.Face.Static.Instance.BinaryContainer.Insert(flyweight.Code, flyweight.Logic);
                    Logic.NTable.NFlyweight.NCustomize.Face.Static.Instance.BinaryContainer.Insert(flyweight.Index, flyweight.Logic);
                }
            }

            /// <summary>
            /// Face has no link pass, because parts sets resolve lazily and lens colors are
            /// resolved during Deserialize.
            /// </summary>
            public void Link() { }
            public void Validate() { }
        }

        public class Static : Facade<Flyweight>
        {
            public Static() : base(new Extend()) 
            {
                // Pairs this container with the Logic Face container. Reading the Logic Instance
                // here creates that singleton if needed.
                Container.Pair = Logic.NTable.NFlyweight.NCustomize.Face.Static.Instance.Container;
                BinaryContainer = new BinaryContainer<BinaryFlyweight>();
                SetSerializer(new Serializer());
            }

            static Static instance = null;
            public static Static Instance
            {
                get
                {
                    if (instance == null) instance = new Static();
                    return instance;
                }
            }
            public BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }
        }
    }
}
