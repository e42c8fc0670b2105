/*
 * Defines the PotentialGrade table and its binary form. On load, each row's Code text is mapped to
 * a Type value, and an unrecognised Code is reported as a critical load failure. The Serializer
 * writes every container row as Index, the four text fields and the Type as a byte. Deserialize
 * reads those records into IndexContainer, keyed by Index, which is where Potential and
 * PotentialCost resolve their grade indices.
 */
namespace Logic.NTable.NFlyweight.NPotential
{
    using System;
    using System.Collections.Generic;

    using Swift.Infra.NFlyweight;
    using Index = Swift.Infra.NFlyweight.Index;
    using Swift.Infra.NSheet;
    using Swift.Infra.IO;

    public partial class PotentialGrade
    {
        /// <summary>
        /// Grades in rising order. None (0) is the value a row keeps when its Code matches none of
        /// the others.
        /// </summary>
        public enum Type : int
        {
            None = 0,
            Rare = 1,
            Epic = 2,
            Unique = 3,
            Legendary = 4
        }
    }

    public partial class PotentialGrade
    {
        //
        // Flyweight
        //
        [Flyweight("PotentialGrade")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;
            public Text BagIconName;
            public Text IconName;
            public Text ScrollConfirmPopupDesc;
            public Text StampConfirmPopupDesc;

            /// <summary>
            /// Plain field, not created in the constructor; it starts as None and is set from Code
            /// in OnAfterLoad.
            /// </summary>
            public Type type;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                BagIconName = new Text("BagIconName", this);
                IconName = new Text("IconName", this);
                StampConfirmPopupDesc = new Text("StampConfirmPopupDesc", this);
                ScrollConfirmPopupDesc = new Text("ScrollConfirmPopupDesc", this);
            }
        }

        private class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                // Matching uses string.Equals, so it is exact and case-sensitive. For example, a
                // Code of "Rare" gives Type.Rare, while "rare" or "None" falls through to the
                // failure branch.
                Flyweight fly = flyweight as Flyweight;
                {
                    if (fly.Code.Value.Equals("Rare"))
                    {
                        fly.type = Type.Rare;
                    }
                    else if (fly.Code.Value.Equals("Epic"))
                    {
                        fly.type = Type.Epic;
                    }
                    else if (fly.Code.Value.Equals("Unique"))
                    {
                        fly.type = Type.Unique;
                    }
                    else if (fly.Code.Value.Equals("Legendary"))
                    {
                        fly.type = Type.Legendary;
                    }
                    else
                    {
                        // After the report, type is left at its default, None.
                        Swift.Infra.NSheet.Static.Error.CriticalLoadFail(
                               "Code",
                               "Not Exist Code : " + fly.Code.Value,
                               "존재하지 않는 Code : " + fly.Code.Value);
                    }
                }
            }
            public void OnAfterLink()
            {
            }
            public void OnAfterValidate()
            {
            }
        }
        //
        // BinaryFlyweight
        //
        public class BinaryFlyweight
        {
            /// <summary>
            /// Binary form of a row. Code is not written, so the record is found by Index and
            /// carries its Type directly.
            /// </summary>
            public ushort Index;
            public string BagIconName;
            public string IconName;
            public string ScrollConfirmPopupDesc;
            public string StampConfirmPopupDesc;

            public Type type;
        }

        //
        // Serializer
        //
        public class Serializer : ISerializer
        {
            public void Serialize(AWriter writer)
            {
                foreach (Flyweight flyweight in Static.Instance.Container)
                {
                    ushort Index = flyweight.Index.Value;
                    string BagIconName = flyweight.BagIconName.Value;
                    string IconName = flyweight.IconName.Value;
                    string ScrollConfirmPopupDesc = flyweight.ScrollConfirmPopupDesc.Value;
                    string StampConfirmPopupDesc = flyweight.StampConfirmPopupDesc.Value;
                    // Type values 0 to 4 fit in one byte, and Deserialize casts the byte back to
                    // Type.
                    byte type = (byte)flyweight.type;

                    // This field order is the record layout and must match the reads in
                    // Deserialize.
                    writer.Write(Index);
                    writer.Write(BagIconName);
                    writer.Write(IconName);
                    writer.Write(ScrollConfirmPopupDesc);
                    writer.Write(StampConfirmPopupDesc);
                    writer.Write(type);
                }
            }
            public void Deserialize(AReader reader)
            {
                // Reads one record per pass until the reader cannot supply another Index.
                // IndexContainer.Add throws when two records share an Index.
                while (reader.Read(out ushort Index))
                {
                    reader.Read(out string BagIconName);
                    reader.Read(out string IconName);
                    reader.Read(out string ScrollConfirmPopupDesc);
                    reader.Read(out string StampConfirmPopupDesc);
                    reader.Read(out byte type);

                    BinaryFlyweight flyweight = new BinaryFlyweight();
                    flyweight.Index = Index;
                    flyweight.BagIconName = BagIconName;
                    flyweight.IconName = IconName;
                    flyweight.ScrollConfirmPopupDesc = ScrollConfirmPopupDesc;
                    flyweight.StampConfirmPopupDesc = StampConfirmPopupDesc;
                    flyweight.type = (Type)type;

                    Static.Instance.IndexContainer.Add(Index, flyweight);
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
            private static Static instance = new Static();
            public static Static Instance
            {
                get
                {
                    return instance;
                }
            }

            public Dictionary<ushort, BinaryFlyweight> IndexContainer { get; private set; }

            /// <summary>
            /// Registers the Serializer and creates the IndexContainer that Deserialize fills and
            /// that the grade lookups in Potential and PotentialCost read.
            /// </summary>
            public Static() : base(new Extend())
            {
                SetSerializer(new Serializer());
                IndexContainer = new Dictionary<ushort, BinaryFlyweight>();
            }
        }
    }
}
