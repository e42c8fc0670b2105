/*
 * Holds the client-side world group set rows: a code, an index, a road map texture reference, and
 * Prev and Next references to other rows of this same table. The Static facade links its container
 * to the Logic-side WorldGroupSet container through Pair. Each row's Logic property then returns
 * its paired Logic flyweight. Unlike the other tables, no serializer is installed here, and the
 * Extend hooks do nothing.
 */
using Swift.Infra.NFlyweight;
using System.Collections.Generic;
using Index = Swift.Infra.NFlyweight.Index;

namespace ClientLogic.Table.NFlyweight.NWorld
{
    /// <summary>
    /// Client part of the world group sets: the road map texture, and the sets before and after
    /// this one on the world map.
    /// </summary>
    public class WorldGroupSet
    {
        [Flyweight("Client.WorldGroupSet")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;
            public CodeRef<NTexture.Texture.Flyweight> RoadMapTextureRef;
            /// <summary>
            /// Prev and Next refer by code to rows of this same table.
            /// </summary>
            public CodeRef<Flyweight> Prev;
            public CodeRef<Flyweight> Next;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                // The field is registered under the name "RoadMapTexture", not the field's own
                // name.
                RoadMapTextureRef = new CodeRef<NTexture.Texture.Flyweight>("RoadMapTexture", this);
                Prev = new CodeRef<Flyweight>("Prev", this);
                Next = new CodeRef<Flyweight>("Next", this);
            }

            public Logic.NTable.NFlyweight.NWorld.WorldGroupSet.Flyweight Logic
            {
                // Returns null when pair is unset or is not the Logic flyweight type.
                get { return pair as Logic.NTable.NFlyweight.NWorld.WorldGroupSet.Flyweight; }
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

        public class Static : Facade<Flyweight>
        {
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            public Static() : base(new Extend())
            {
                // Reading the Logic facade's Instance here triggers that class's static
                // initializer, so its container exists before it is paired.
                Container.Pair = Logic.NTable.NFlyweight.NWorld.WorldGroupSet.Static.Instance.Container;
            }
        }
    }
}
