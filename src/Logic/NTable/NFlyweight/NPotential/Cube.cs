/*
 * Defines the potential Cube table and its compact binary form. Rows loaded through the facade
 * carry Code, Index, Choosable and IconName. The Serializer writes every row in the facade's
 * container as Index, Choosable and IconName. Deserialize reads those records back into
 * BinaryFlyweight objects, keyed by Index, in IndexContainer. Code is not written, so binary
 * records can be found by Index only.
 */
namespace Logic.NTable.NFlyweight.NPotential
{
    using System;
    using System.Collections.Generic;
    using Swift.Infra.IO;
    using Swift.Infra.NFlyweight;
    using Index = Swift.Infra.NFlyweight.Index;
    using Swift.Infra.NSheet;

    public class Cube
    {
        //
        // Flyweight
        //
        [Flyweight("Cube")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;
            public Bool Choosable;
            public Text IconName;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                Choosable = new Bool("Choosable", this);
                IconName = new Text("IconName", this);
            }
        }

        private class Extend : IExtend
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
        //
        // BinaryFlyweight
        //
        public class BinaryFlyweight
        {
            /// <summary>
            /// Binary form of a row, holding only the three written fields.
            /// </summary>
            public ushort Index;
            public bool Choosable;
            public string IconName;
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
                    bool Choosable = flyweight.Choosable.Value;
                    string IconName = flyweight.IconName.Value;

                    // The order Index, Choosable, IconName is the record layout, and Deserialize
                    // reads in the same order, so a change here must be made on both sides.
                    writer.Write(Index);
                    writer.Write(Choosable);
                    writer.Write(IconName);
                }
            }

            public void Deserialize(AReader reader)
            {
                // Each pass reads one record, and the loop ends once the reader can no longer
                // supply an index. IndexContainer.Add throws if two records share the same Index.
                while (reader.Read(out ushort Index))
                {
                    reader.Read(out bool Choosable);
                    reader.Read(out string IconName);

                    BinaryFlyweight flyweight = new BinaryFlyweight();
                    flyweight.Index = Index;
                    flyweight.Choosable = Choosable;
                    flyweight.IconName = IconName;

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
            /// Registers the Serializer with the facade and creates the empty IndexContainer that
            /// Deserialize fills.
            /// </summary>
            public Static() : base(new Extend())
            {
                SetSerializer(new Serializer());
                IndexContainer = new Dictionary<ushort, BinaryFlyweight>();
            }
        }
    }
}
