/*
 * Defines the Potential table, in which several sheet rows share one Code and differ by grade,
 * along with its binary form. OnAfterLoad keeps the first row per Code in the facade's container
 * and appends every row to FlyweightList. OnAfterLink then files each row's Info under its grade's
 * Index in the InfoTree of that Code's container entry, so linking has to follow the loading of
 * all rows. The Serializer writes each container entry as its HandleIndex followed by its
 * InfoTree. Deserialize rebuilds these into BinaryFlyweight objects in HandleIndexTree, whose
 * grade and option references resolve against the PotentialGrade and Option tables.
 */
namespace Logic.NTable.NFlyweight.NPotential
{
    using Swift.Infra.NFlyweight;
    using Swift.Infra.NSheet;
    using System;
    using Swift.Infra.IO;
    using System.Collections.Generic;

    public partial class Potential
    {
        /// <summary>
        /// One option of an Info, referring by code to a row of the Option item table.
        /// </summary>
        public class Options : AElement
        {
            public CodeRef<NItem.Option.Flyweight> CodeRef;

            public Options()
            {
                CodeRef = new CodeRef<NItem.Option.Flyweight>("Flyweight", this);
            }
        }
    }

    public partial class Potential
    {
        /// <summary>
        /// The per-grade part of a row: a grade reference, a Rate and a list of Options, filed into
        /// InfoTree during linking.
        /// </summary>
        public class Info : SubFlyweight
        {
            public CodeRef<PotentialGrade.Flyweight> Grade;
            public Integer Rate;
            public Elements<Options> Options;

            public Info(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Options = new Elements<Options>("Options", this);
                Grade = new CodeRef<PotentialGrade.Flyweight>("Grade", this);
                Rate = new Integer("Rate", this);
            }
        }

        [Flyweight("Potential")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// Shared by every Flyweight constructed. Each constructor increments it before copying
            /// it, so the first instance gets HandleIndex 1, the second gets 2, and so on.
            /// </summary>
            private static ushort s_handleIndex = 0;

            public ushort HandleIndex;

            public Text Code;
            public Info Info;

            /// <summary>
            /// Filled by OnAfterLink, only on the container entry for a Code, and keyed by grade
            /// Index.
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
            /// Example: rows A, B and C load in that order with Codes "X", "X" and "Y". A and C go
            /// into the container, but B does not, because "X" is already found. FlyweightList
            /// becomes A, B, C.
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
            /// Continuing that example, if A's grade has Index 1 and B's has Index 2, entry A ends
            /// up with InfoTree {1: A.Info, 2: B.Info}, and C's InfoTree holds C.Info under its own
            /// grade.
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
                            // A second row with the same Code and grade reports a critical load
                            // failure and ends the whole pass, so rows after it in FlyweightList
                            // are not filed.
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

    public partial class Potential
    {
        //
        // BinaryFlyweight
        //
        public class BinaryOptions
        {
            public NItem.Option.Flyweight CodeRef;

            public static void Serialize(Options flyweight, AWriter writer)
            {
                // A missing option reference is written as index 0.
                ushort option = flyweight.CodeRef.Flyweight == null ? (ushort)0 : flyweight.CodeRef.Flyweight.Index.Value;

                writer.Write(option);
            }
            public static void Deserialize(BinaryOptions flyweight, AReader reader)
            {
                reader.Read(out ushort option);

                // Resolved at read time, unlike Grade below, so the result depends on what the
                // Option container holds when Deserialize runs.
                flyweight.CodeRef = NItem.Option.Static.Instance.Container.SearchIndex(option);
            }

        }

        public class BinaryInfo
        {
            public bool Null;

            private ushort gradeIndex;
            private PotentialGrade.BinaryFlyweight grade;

            public int Rate;
            public List<BinaryOptions> Options = new List<BinaryOptions>();

            /// <summary>
            /// Looked up lazily by the stored index in PotentialGrade's IndexContainer. If the
            /// index is not found, the field stays null and the next read tries again, so
            /// PotentialGrade's binary data only needs to be present by the time this is read.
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
            /// Layout: a bool null flag, then, unless the flag is set, the grade Index (0 when
            /// unlinked), Rate, the option count and one ushort per option. When the flag is set
            /// nothing more is written, and Deserialize stops after the flag as well, which keeps
            /// both sides in step.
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
                int rate = flyweight.Rate.Value;

                writer.Write(grade);
                writer.Write(rate);
                int Count = flyweight.Options.Count;
                writer.Write(Count);
                foreach (Options option in flyweight.Options)
                {
                    BinaryOptions.Serialize(option, writer);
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
                reader.Read(out int rate);

                flyweight.gradeIndex = gradeIndex;
                flyweight.Rate = rate;

                reader.Read(out int Count);
                for (int i = 0; i < Count; i++)
                {
                    BinaryOptions binaryOptions = new BinaryOptions();

                    BinaryOptions.Deserialize(binaryOptions, reader);
                    flyweight.Options.Add(binaryOptions);
                }
            }
        }

        public class BinaryFlyweight
        {
            public ushort HandleIndex;

            /// <summary>
            /// Keyed by int; the ushort grade keys read in Deserialize are widened when added.
            /// </summary>
            public Dictionary<int, BinaryInfo> InfoTree = new Dictionary<int, BinaryInfo>();
        }

        //
        // Serializer
        //
        public class Serializer : ISerializer
        {
            /// <summary>
            /// Writes only container entries, one per Code. Each is written as HandleIndex, the
            /// entry count, then a grade key plus a BinaryInfo for each InfoTree entry. Rows that
            /// were not first for their Code reach the output only through that InfoTree.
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
                // Mirrors Serialize record by record until the reader supplies no further
                // HandleIndex. A repeated HandleIndex makes HandleIndexTree.Add throw.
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

            /// <summary>
            /// Created on first access and filled by OnAfterLoad; OnAfterLink walks it in load
            /// order.
            /// </summary>
            private List<Flyweight> flyweightList;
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
