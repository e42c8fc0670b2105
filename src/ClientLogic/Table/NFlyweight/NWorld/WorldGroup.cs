using Swift.Infra.NFlyweight;
using System.Collections.Generic;
using Index = Swift.Infra.NFlyweight.Index;

namespace ClientLogic.Table.NFlyweight.NWorld
{
    /// <summary>
    /// Client part of the world groups: the road map of a group, with each world and gate at a
    /// cell of its grid.
    /// </summary>
    public class WorldGroup
    {
        public class TPoint : SubFlyweight
        {
            public Integer Row;
            public Integer Column;

            public TPoint(string name, AFlyweight flyweight) : base(name, flyweight)
            {
                Row = new Integer("Row", this);
                Column = new Integer("Column", this);
            }
        }

        /// <summary>
        /// A world on the road map; the list ends at the first element without a world code.
        /// </summary>
        public class WorldElement : AElement
        {
            public CodeRef<World.Flyweight> SheetWorld;
            public TPoint Point;

            public WorldElement()
            {
                SheetWorld = new CodeRef<World.Flyweight>("World", this);
                Point = new TPoint("Point", this);
            }

            private World.BinaryFlyweight world;
            /// <summary>
            /// Looked up in the binary worlds on first use; a world not found is looked up again
            /// on each use.
            /// </summary>
            public World.BinaryFlyweight World
            {
                get
                {
                    if (world == null)
                        world = NWorld.World.Static.Instance.BinaryContainer.SearchCode(SheetWorld.Value);
                    return world;
                }
            }
        }

        [Flyweight("Client.WorldGroup")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;
            /// <summary>
            /// Language code of the group's name.
            /// </summary>
            public Text Title;
            public Integer MaxRowGrid;
            public Integer MaxColumnGrid;
            public Elements<WorldElement> WorldElements;
            public Elements<WorldElement> GateElements;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                Title = new Text("Title", this);
                MaxRowGrid = new Integer("MaxRowGrid", this);
                MaxColumnGrid = new Integer("MaxColumnGrid", this);
                WorldElements = new Elements<WorldElement>("World", this);
                GateElements = new Elements<WorldElement>("Gate", this);
            }

            public Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight Logic
            {
                get { return pair as Logic.NTable.NFlyweight.NWorld.WorldGroup.Flyweight; }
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
                Container.Pair = Logic.NTable.NFlyweight.NWorld.WorldGroup.Static.Instance.Container;
            }
        }
    }
}
