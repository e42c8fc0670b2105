/*
 * Describes set-item sheet rows and their binary form. Each row has an index, a NameLanguage text,
 * a list of member items and a list of combination entries that point at optional set option, set
 * effect and vehicle rows. During linking, every member item must have an Equip part, and the set
 * is added to that item's SetItemsList. Serializer.Link also records the set in SheetSetItemTree,
 * a reverse map from item to the sets that contain it. The Serializer writes each row as a record
 * that refers to other tables by ushort index. Deserialize rebuilds BinaryFlyweight rows and
 * SetItemTree, the same reverse map keyed by indices, and those indices are turned back into
 * objects lazily on first access.
 */
using System;
using System.Collections.Generic;
using Logic.NTable.NFlyweight.NItem;
using Swift.Infra.IO;
namespace Logic.NTable.NFlyweight.NItem
{
    public class SetItems
    {
        #region Element
        /// <summary>
        /// One member item of a set: a code reference to an Item row plus a NameLanguage text that
        /// defaults to an empty string.
        /// </summary>
        public class ItemElement : Swift.Infra.NFlyweight.AElement
        {
            public Swift.Infra.NFlyweight.CodeRef<Item.Flyweight> Code;
            public Swift.Infra.NFlyweight.Text NameLanguage;

            public ItemElement()
            {
                this.Code = new Swift.Infra.NFlyweight.CodeRef<Item.Flyweight>("Code", this);
                this.NameLanguage = new Swift.Infra.NFlyweight.Text("NameLanguage", this);

                this.NameLanguage.SetDefault(string.Empty);
            }
        }

        /// <summary>
        /// One combination entry: an integer Condition plus three references that may be empty; the
        /// serializers write index 0 for any reference whose Flyweight is null.
        /// </summary>
        public class CombinationElement : Swift.Infra.NFlyweight.AElement
        {
            public Swift.Infra.NFlyweight.Integer Condition;
            public Swift.Infra.NFlyweight.CodeRef<SetOption.Flyweight> SetOption;
            public Swift.Infra.NFlyweight.CodeRef<SetEffect.Flyweight> SetEffect;
            public Swift.Infra.NFlyweight.CodeRef<Item.Flyweight> Vehicle;

            public CombinationElement()
            {
                this.Condition = new Swift.Infra.NFlyweight.Integer("Condition", this);
                this.SetOption = new Swift.Infra.NFlyweight.CodeRef<SetOption.Flyweight>("SetOption", this);
                this.SetEffect = new Swift.Infra.NFlyweight.CodeRef<SetEffect.Flyweight>("SetEffect", this);
                this.Vehicle = new Swift.Infra.NFlyweight.CodeRef<Item.Flyweight>("Vehicle", this);

                // Null을 허용함
                this.SetOption.SetNullable();
                this.SetEffect.SetNullable();
                this.Vehicle.SetNullable();
            }
        }
        #endregion

        #region Flyweight
        [Swift.Infra.NFlyweight.Flyweight("SetItems")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Index Index;
            public Swift.Infra.NFlyweight.Text NameLanguage;
            public Swift.Infra.NFlyweight.Elements<ItemElement> Item;
            public Swift.Infra.NFlyweight.Elements<CombinationElement> Combination;
            public Flyweight()
            {
                this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
                this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
                this.NameLanguage = new Swift.Infra.NFlyweight.Text("NameLanguage", this);
                this.Item = new Swift.Infra.NFlyweight.Elements<ItemElement>("Item", this);
                this.Combination = new Swift.Infra.NFlyweight.Elements<CombinationElement>("Combination", this);
            }
        }

        #endregion

        #region Extend
        class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }
            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            /// <summary>
            /// For each set row and each member item, the referenced Item must have a non-null
            /// Equip part, and the set is then appended to Equip.SetItemsList. Otherwise a link
            /// failure naming the item code is reported and nothing is appended. Serializer.Link
            /// performs the same check and append.
            /// </summary>
            public void OnAfterLink()
            {
                foreach (Swift.Infra.NFlyweight.AFlyweight flyweight in Static.Instance.Container)
                {
                    Flyweight item = flyweight as Flyweight;
                    foreach (ItemElement element in item.Item)
                    {
                        Swift.Infra.NFlyweight.CodeRef<Item.Flyweight> code = element.Code;
                        if(code.Flyweight.Equip.Null == false)
                            code.Flyweight.Equip.SetItemsList.Add(item);
                        else
                            Swift.Infra.NSheet.Static.Error.LinkFail("Not Equip type " + code.Flyweight.Code, "Equip 타입이 아닙니다. " + code.Flyweight.Code);
                    }
                }
            }

            public void OnAfterValidate()
            {
            }
        }
        #endregion

        #region Binary   
        /// <summary>
        /// Holds only the item's ushort index after deserialization. Code resolves it through the
        /// Item binary container on first read and caches a non-null result; a null lookup is
        /// retried on every read.
        /// </summary>
        public class BinaryItemElement
        {
            ushort itemIndex;
            Item.BinaryFlyweight item;
            public string NameLanguage;

            public Item.BinaryFlyweight Code { 
                get 
                {
                    if (item == null)
                        item = Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);
                    return item;
                } }

            /// <summary>
            /// Record layout is the ushort item index followed by the name string, with index 0
            /// written when the item reference is null; Deserialize must read the fields in this
            /// same order.
            /// </summary>
            public static void Serialize(ItemElement flyweight, AWriter writer)
            {
                ushort itemIndex = (flyweight.Code.Flyweight == null) ? (ushort)0 : flyweight.Code.Flyweight.Index.Value;
                string item_name = flyweight.NameLanguage.Value;

                writer.Write(itemIndex);
                writer.Write(item_name);
            }

            public static void Deserialize(BinaryItemElement flyweight, AReader reader)
            {
                ushort itemIndex;
                string item_name;

                reader.Read(out itemIndex);
                reader.Read(out item_name);

                flyweight.itemIndex = itemIndex;
                flyweight.NameLanguage = item_name;
            }
        }

        /// <summary>
        /// Stores the three references as ushort indices (0 when the sheet reference was null) and
        /// resolves each one lazily in the properties below, caching only non-null results.
        /// </summary>
        public class BinaryCombinationElement
        {
            public int Condition;
            ushort SetOptionIndex;
            ushort SetEffectIndex;
            ushort VehicleIndex;

            SetOption.Flyweight setOption;
            SetEffect.Flyweight setEffect;
            Item.BinaryFlyweight vehicle;

            /// <summary>
            /// Resolves through the sheet Container of SetOption rather than a binary container, so
            /// it returns a SetOption.Flyweight sheet row; SetEffect below works the same way.
            /// </summary>
            public SetOption.Flyweight SetOption
            {
                get
                {
                    if (setOption == null)
                        setOption = NTable.NFlyweight.NItem.SetOption.Static.Instance.Container.SearchIndex(SetOptionIndex);
                    return setOption;
                }
            }

            public SetEffect.Flyweight SetEffect
            {
                get
                {
                    if (setEffect == null)
                        setEffect = NTable.NFlyweight.NItem.SetEffect.Static.Instance.Container.SearchIndex(SetEffectIndex);
                    return setEffect;
                }
            }

            public Item.BinaryFlyweight Vehicle
            {
                get
                {
                    if (vehicle == null)
                        vehicle = Item.Static.Instance.BinaryContainer.SearchIndex(VehicleIndex);
                    return vehicle;
                }
            }

            /// <summary>
            /// Layout is an int condition, then the ushort indices of set option, set effect and
            /// vehicle, each 0 when null. For example, condition 3 with only a set effect at index
            /// 12 writes 3, 0, 12, 0.
            /// </summary>
            public static void Serialize(CombinationElement flyweight, AWriter writer)
            {
                int condition = flyweight.Condition.Value;
                ushort setoption = (flyweight.SetOption.Flyweight == null) ? (ushort)0 : flyweight.SetOption.Flyweight.Index.Value;
                ushort seteffect = (flyweight.SetEffect.Flyweight == null) ? (ushort)0 : flyweight.SetEffect.Flyweight.Index.Value;
                ushort vehicle = (flyweight.Vehicle.Flyweight == null) ? (ushort)0 : flyweight.Vehicle.Flyweight.Index.Value;

                writer.Write(condition);
                writer.Write(setoption);
                writer.Write(seteffect);
                writer.Write(vehicle);
            }
            public static void Deserialize(BinaryCombinationElement flyweight, AReader reader)
            {
                int condition;
                ushort setoption;
                ushort seteffect;
                ushort vehicle;

                reader.Read(out condition);
                reader.Read(out setoption);
                reader.Read(out seteffect);
                reader.Read(out vehicle);

                flyweight.Condition = condition;
                flyweight.SetOptionIndex = setoption;
                flyweight.SetEffectIndex = seteffect;
                flyweight.VehicleIndex = vehicle;
            }
        }

        /// <summary>
        /// Deserialized set row; Item and Combination start empty and are filled by
        /// Serializer.Deserialize.
        /// </summary>
        public class BinaryFlyweight
        {
            public ushort Index;
            public string NameLanguage;
            public List<BinaryItemElement> Item = new List<BinaryItemElement>();
            public List<BinaryCombinationElement> Combination = new List<BinaryCombinationElement>();
        }

        /// <summary>
        /// Each set row is written as a ushort index and a name string, then an int item count and
        /// the item records, then an int combination count and the combination records, then a tree
        /// block. No row count is written, so Deserialize detects the end of the stream by a failed
        /// read.
        /// </summary>
        public class Serializer : Swift.Infra.NSheet.ISerializer
        {
            public void Serialize(AWriter writer)
            {
                foreach (Swift.Infra.NFlyweight.AFlyweight f in Static.Instance.Container)
                {
                    Flyweight flyweight = f as Flyweight;
                    ushort index = flyweight.Index.Value;
                    string name = flyweight.NameLanguage.Value;

                    writer.Write(index);
                    writer.Write(name);

                    int itemCnt = flyweight.Item.Count;
                    writer.Write(itemCnt);
                    foreach(ItemElement element in flyweight.Item)
                    {
                        BinaryItemElement.Serialize(element, writer);
                    }

                    int combinationCnt = flyweight.Combination.Count;
                    writer.Write(combinationCnt);
                    foreach (CombinationElement element in flyweight.Combination)
                    {
                        BinaryCombinationElement.Serialize(element, writer);
                    }

                    // The tree block is written inside the per-row loop. It holds the number of
                    // items in SheetSetItemTree, then for each item its index, the number of sets
                    // that contain it, and each set's index. The tree stays empty, with a count of
                    // 0, unless Link has filled it first.
                    int setitemTreeCnt = Static.Instance.SheetSetItemTree.Count;
                    writer.Write(setitemTreeCnt);
                    foreach (var kv in Static.Instance.SheetSetItemTree)
                    {
                        ushort itemIndex = kv.Key.Index.Value;
                        writer.Write(itemIndex);

                        int setCnt = kv.Value.Count;
                        writer.Write(setCnt);
                        foreach (var value in kv.Value)
                        {
                            ushort setItemIndex = value.Value.Index.Value;
                            writer.Write(setItemIndex);
                        }
                    }
                }
            }

            /// <summary>
            /// Reads rows until reader.Read on the next index returns false. A row is inserted into
            /// BinaryContainer under its index only after all of its sections, including the tree
            /// block, have been read.
            /// </summary>
            public void Deserialize(AReader reader)
            {
                ushort index;
                string name;

                while (true)
                {
                    BinaryFlyweight flyweight = new BinaryFlyweight();

                    bool success = reader.Read(out index);
                    if (!success)
                        break;

                    reader.Read(out name);

                    flyweight.Index = index;
                    flyweight.NameLanguage = name;

                    int elementCount;

                    reader.Read(out elementCount);
                    for (int i = 0; i < elementCount; ++i)
                    {
                        BinaryItemElement element = new BinaryItemElement();
                        BinaryItemElement.Deserialize(element, reader);
                        flyweight.Item.Add(element);
                    }

                    reader.Read(out elementCount);
                    for (int i = 0; i < elementCount; ++i)
                    {
                        BinaryCombinationElement element = new BinaryCombinationElement();
                        BinaryCombinationElement.Deserialize(element, reader);
                        flyweight.Combination.Add(element);
                    }

                    // Each tree entry maps an item index to a dictionary whose keys and values are
                    // both set indices. Assigning through the indexer replaces any entry already
                    // stored for that item, so a block read later overwrites an earlier one.
                    reader.Read(out elementCount);
                    for (int i = 0; i < elementCount; i++)
                    {
                        ushort itemIndex;
                        reader.Read(out itemIndex);

                        int setCnt;
                        reader.Read(out setCnt);
                        Dictionary<ushort, ushort> tempDict = new Dictionary<ushort, ushort>();
                        for (int j = 0; j < setCnt; j++)
                        {
                            ushort setItemIndex;
                            reader.Read(out setItemIndex);
                            tempDict.Add(setItemIndex, setItemIndex);
                        }
                        Static.Instance.SetItemTree[itemIndex] = tempDict;
                    }

                    Static.Instance.BinaryContainer.Insert(index, flyweight);
                }
            }

            /// <summary>
            /// Builds SheetSetItemTree by getting or creating the dictionary for each member item
            /// and adding the set to it. Dictionary.Add throws if the same set lists that item
            /// twice, which stops linking.
            /// </summary>
            public void Link()
            {
                foreach (Swift.Infra.NFlyweight.AFlyweight f in Static.Instance.Container)
                {
                    Flyweight flyweight = f as Flyweight;
                    foreach (ItemElement item in flyweight.Item)
                    {
                        Item.Flyweight itemFlyweight = item.Code.Flyweight;
                        Dictionary<Flyweight, Flyweight> setItem;
                        if (!Static.Instance.SheetSetItemTree.TryGetValue(itemFlyweight, out setItem))
                        {
                            setItem = new Dictionary<Flyweight, Flyweight>();
                            Static.Instance.SheetSetItemTree.Add(itemFlyweight, setItem);
                        }

                        setItem.Add(flyweight, flyweight);

                        if (itemFlyweight.Equip.Null == false)
                            itemFlyweight.Equip.SetItemsList.Add(flyweight);
                        else
                            Swift.Infra.NSheet.Static.Error.LinkFail("Not Equip type " + itemFlyweight.Code.Value, "Equip 타입이 아닙니다. " + itemFlyweight.Code.Value);
                    }
                }
            }

            public void Validate()
            {
            }
        }
        #endregion

        #region Static
        /// <summary>
        /// Eagerly created singleton facade; its constructor wires the Extend hooks, a new
        /// BinaryContainer and the Serializer, so every static access shares these objects.
        /// </summary>
        public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            /// <summary>
            /// Sheet-side reverse map from an Item row to the sets that contain it; the inner
            /// dictionary uses each set as both key and value. Serializer.Link fills it and
            /// Serializer.Serialize reads it.
            /// </summary>
            public Dictionary<Item.Flyweight, Dictionary<Flyweight, Flyweight>> SheetSetItemTree = new Dictionary<Item.Flyweight, Dictionary<Flyweight, Flyweight>>();
            /// <summary>
            /// Binary-side counterpart keyed by item index, in which the inner dictionary maps each
            /// set index to itself; only Serializer.Deserialize fills it.
            /// </summary>
            public Dictionary<ushort, Dictionary<ushort, ushort>> SetItemTree = new Dictionary<ushort, Dictionary<ushort, ushort>>();
            public Static() : base(new Extend())
            {
                this.BinaryContainer = new Swift.Infra.NFlyweight.BinaryContainer<BinaryFlyweight>();
                this.SetSerializer(new Serializer());
            }

            static Static instance = new Static();
            public static Static Instance { get { return instance; } }
            public Swift.Infra.NFlyweight.BinaryContainer<BinaryFlyweight> BinaryContainer { get; private set; }
        }
        #endregion
    }
}
