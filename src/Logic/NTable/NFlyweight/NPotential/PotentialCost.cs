/*
 * Defines the PotentialCost table, which is grouped the same way as Potential. Rows sharing a Code
 * differ by grade, and the first row per Code is kept in the facade's container. OnAfterLink files
 * each row's Info under its grade's Index in that entry's InfoTree. Each Info carries a Cost, a
 * ResetCost and a list of Cube elements, each naming an Item by code with a Count. The Serializer
 * writes container entries with their InfoTrees, and Deserialize rebuilds them into
 * HandleIndexTree, where grade and item references are resolved lazily by index.
 */
namespace Logic.NTable.NFlyweight.NPotential
{
    using System;
    using System.Collections.Generic;

    using Swift.Infra.NFlyweight;
    using Swift.Infra.NSheet;

    using Logic.NTable.NFlyweight.NItem;
    using Swift.Infra.IO;

    public partial class PotentialCost
    {
        /// <summary>
        /// Cube element of an Info: an Item reference registered under the name "Code", plus a
        /// Count.
        /// </summary>
        public class Cube : AElement
        {
            public CodeRef<Item.Flyweight> ItemCode;
            public Integer Count;

            private Item.BinaryFlyweight item;

            /// <summary>
            /// Searches Item's binary container for ItemCode on first read and caches the record. A
            /// null result is not cached, so later reads search again.
            /// </summary>
            public Item.BinaryFlyweight CodeRef
            {
                get
                {
                    if (null == item)
                    {
                        item = Item.Static.Instance.BinaryContainer.SearchCode(ItemCode.Value);
                    }
                    return item;
                }
            }

            public Cube()
            {
                ItemCode = new CodeRef<Item.Flyweight>("Code", this);
                Count = new Integer("Count", this);
            }
        }
    }

    public partial class PotentialCost
    {
        public class Info : SubFlyweight
        {
            public CodeRef<PotentialGrade.Flyweight> Grade;
            public Integer Cost;
            public Integer ResetCost;
            public Elements<Cube> Cube;

            public Info(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Grade = new CodeRef<PotentialGrade.Flyweight>("Grade", this);
                Cost = new Integer("Cost", this);
                ResetCost = new Integer("ResetCost", this);
                Cube = new Elements<Cube>("Cube", this);
            }
        }

        [Flyweight("PotentialCost")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// Counter shared by all PotentialCost rows and separate from Potential's. Each
            /// constructor increments it first, so HandleIndex values run 1, 2, 3 in construction
            /// order.
            /// </summary>
            private static ushort s_handleIndex = 0;

            public ushort HandleIndex;

            public Text Code;
            public Info Info;

            /// <summary>
            /// Filled by OnAfterLink on the container entry only, keyed by grade Index.
            /// </summary>
            public Dictionary<ushort, Info> InfoTree = new Dictionary<ushort, Info>();

            public Flyweight()
            {
                s_handleIndex++;
                HandleIndex = s_handleIndex;
                Code = new Text("Code", this);
                Info = new Info("Info", this);
            }
        }

        private class Extend : IExtend
        {
            /// <summary>
            /// Only the first row with a given Code enters the container. Every row, including that
            /// one, is appended to FlyweightList for OnAfterLink.
            /// </summary>
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                Flyweight flyweight2 = flyweight as Flyweight;
                Flyweight fly = Static.Instance.Container.SearchCode(flyweight2.Code.Value);
                {
                    if (null == fly)
                    {
                        Static.Instance.Container.Insert(flyweight2.Code.Value, flyweight2);
                        fly = flyweight2;
                    }
                }
                List<Flyweight> flyweightList = Static.Instance.FlyweightList;
                flyweightList.Add(flyweight2);
            }
            /// <summary>
            /// Example: two rows with Code "X" and grades of Index 1 and 3 leave the container
            /// entry for "X" with InfoTree {1: first Info, 3: second Info}.
            /// </summary>
            public void OnAfterLink()
            {
                List<Flyweight> flyweightList = Static.Instance.FlyweightList;
                foreach (Flyweight flyweight in flyweightList)
                {
                    PotentialGrade.Flyweight grade = flyweight.Info.Grade.Flyweight;
                    Flyweight fly = Static.Instance.Container.SearchCode(flyweight.Code.Value);
                    {
                        if (true == fly.InfoTree.ContainsKey(grade.Index.Value))
                        {
                            Swift.Infra.NSheet.Static.Error.CriticalLoadFail(
                                "Type",
                                "Aleady exist key : " + grade.Index.Value,
                                "키값이 이미 존재함 : " + grade.Index.Value);
                            // A repeated Code and grade pair reports a critical load failure and
                            // stops the loop, leaving any later rows unfiled.
                            return;
                        }
                        fly.InfoTree.Add(grade.Index.Value, flyweight.Info);
                    }
                }
            }
            public void OnAfterValidate()
            {
            }
        }
    }

    public partial class PotentialCost
    {
        //
        // BinaryFlyweight
        //
        public class BinaryCube
        {
            /// <summary>
            /// Set by Deserialize. Because CodeRef below is lazy, the Item binary data only has to
            /// exist when CodeRef is first read.
            /// </summary>
            private ushort ItemIndex;
            private Item.BinaryFlyweight item;

            public Item.BinaryFlyweight CodeRef
            {
                get
                {
                    // Null results are not cached, so an index that is not found yet is searched
                    // again on the next read.
                    if (item == null)
                    {
                        item = Item.Static.Instance.BinaryContainer.SearchIndex(ItemIndex);
                    }

                    return item;
                }
            }

            public int Count;

            public static void Serialize(Cube flyweight, AWriter writer)
            {
                // An unlinked item reference is written as index 0; each record is the item index
                // followed by Count.
                ushort ItemIndex = flyweight.ItemCode.Flyweight == null ? (ushort)0 : flyweight.ItemCode.Flyweight.Index.Value;
                int Count = flyweight.Count.Value;

                writer.Write(ItemIndex);
                writer.Write(Count);
            }
            public static void Deserialize(BinaryCube flyweight, AReader reader)
            {
                reader.Read(out ushort ItemIndex);
                reader.Read(out int Count);

                flyweight.ItemIndex = ItemIndex;
                flyweight.Count = Count;
            }
        }

        public class BinaryInfo
        {
            public bool Null;

            private ushort gradeIndex;
            private PotentialGrade.BinaryFlyweight grade;

            public int Cost;
            public int ResetCost;
            public List<BinaryCube> Cube = new List<BinaryCube>();

            /// <summary>
            /// Looked up lazily in PotentialGrade's IndexContainer by the stored index. It stays
            /// null, and the lookup is retried, while the grade is absent.
            /// </summary>
            public PotentialGrade.BinaryFlyweight Grade
            {
                get
                {
                    if (null == grade)
                    {
                        PotentialGrade.Static.Instance.IndexContainer.TryGetValue(gradeIndex, out grade);
                    }
                    return grade;
                }
            }

            /// <summary>
            /// Layout: a null flag, then, unless the flag is set, the grade Index (0 when
            /// unlinked), Cost, ResetCost, the cube count and one BinaryCube record per cube.
            /// Deserialize reads in this same order and also stops right after a set flag.
            /// </summary>
            public static void Serialize(Info flyweight, AWriter writer)
            {
                bool isNull = flyweight.Null;
                writer.Write(isNull);
                if (isNull == true)
                {
                    return;
                }

                ushort grade = flyweight.Grade.Flyweight == null ? (ushort)0 : flyweight.Grade.Flyweight.Index.Value;
                int cost = flyweight.Cost.Value;
                int resetCost = flyweight.ResetCost.Value;

                writer.Write(grade);
                writer.Write(cost);
                writer.Write(resetCost);

                int count = flyweight.Cube.Count;
                writer.Write(count);

                foreach (Cube cube in flyweight.Cube)
                {
                    BinaryCube.Serialize(cube, writer);
                }
            }
            public static void Deserialize(BinaryInfo flyweight, AReader reader)
            {
                reader.Read(out bool isNull);
                flyweight.Null = isNull;
                if (flyweight.Null)
                {
                    return;
                }

                reader.Read(out ushort gradeIndex);
                reader.Read(out int cost);
                reader.Read(out int resetCost);

                flyweight.gradeIndex = gradeIndex;
                flyweight.Cost = cost;
                flyweight.ResetCost = resetCost;

                reader.Read(out int count);
                for (int i = 0; i < count; i++)
                {
                    BinaryCube binaryCube = new BinaryCube();

                    BinaryCube.Deserialize(binaryCube, reader);
                    flyweight.Cube.Add(binaryCube);
                }
            }
        }

        public class BinaryFlyweight
        {
            public ushort HandleIndex;
            /// <summary>
            /// Keyed by the grade Index that precedes each BinaryInfo in the stream.
            /// </summary>
            public Dictionary<ushort, BinaryInfo> InfoTree = new Dictionary<ushort, BinaryInfo>();
        }

        //
        // Serializer
        //
        public class Serializer : ISerializer
        {
            /// <summary>
            /// Example layout for one entry with two grades: HandleIndex, count 2, then a grade key
            /// and a BinaryInfo, twice.
            /// </summary>
            public void Serialize(AWriter writer)
            {
                foreach (Flyweight flyweight in Static.Instance.Container)
                {
                    ushort HandleIndex = flyweight.HandleIndex;
                    writer.Write(HandleIndex);
                    int count = flyweight.InfoTree.Count;
                    writer.Write(count);
                    foreach (var kvp in flyweight.InfoTree)
                    {
                        ushort grade = kvp.Key;
                        Info info = kvp.Value;

                        writer.Write(grade);
                        BinaryInfo.Serialize(info, writer);
                    }
                }
            }

            public void Deserialize(AReader reader)
            {
                // Reads entries until the reader yields no further HandleIndex; a repeated
                // HandleIndex makes HandleIndexTree.Add throw.
                while (reader.Read(out ushort HandleIndex))
                {
                    BinaryFlyweight flyweight = new BinaryFlyweight();
                    flyweight.HandleIndex = HandleIndex;
                    reader.Read(out int count);
                    for (int i = 0; i < count; i++)
                    {
                        reader.Read(out ushort grade);
                        BinaryInfo binaryInfo = new BinaryInfo();

                        BinaryInfo.Deserialize(binaryInfo, reader);
                        flyweight.InfoTree.Add(grade, binaryInfo);
                    }
                    Static.Instance.HandleIndexTree.Add(HandleIndex, flyweight);
                }
            }

            public void Link()
            {
            }

            public void Validate()
            {
            }
        }

        //
        // Static
        //
        public class Static : Facade<Flyweight>
        {
            private static Static instance = new Static();
            public static Static Instance
            {
                get
                {
                    return instance;
                }
            }

            public Dictionary<ushort, BinaryFlyweight> HandleIndexTree { get; private set; }

            private List<Flyweight> flyweightList;
            /// <summary>
            /// Created on first access and shared by OnAfterLoad and OnAfterLink.
            /// </summary>
            public List<Flyweight> FlyweightList
            {
                get
                {
                    if (null == flyweightList)
                    {
                        flyweightList = new List<Flyweight>();
                    }
                    return flyweightList;
                }
            }

            public Static() : base(new Extend())
            {
                HandleIndexTree = new Dictionary<ushort, BinaryFlyweight>();
                SetSerializer(new Serializer());
            }
        }
    }
}
