/*
 * Defines the Arrange table, which places dummies in a world at a terrain and X position with a
 * direction. Each constructed row takes a handle from a static counter. OnAfterLink adds every row
 * to its World's ArrangeList and, when set, its Dummy's ArrangeList. The Serializer writes each
 * row under its handle into an index-only file table, and IndexContainer.SearchIndex reads one
 * record back by that handle into a BinaryFlyweight whose World and Dummy are resolved by index on
 * first use. The field order written in Serialize must match the order read in Deserialize
 * exactly.
 */
#pragma warning disable 0414 
using System;
using System.Collections.Generic;

using Swift.Infra.IO;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;

using Logic.NTable.NFlyweight.NWorld;

namespace Logic.NTable.NFlyweight.NDummy
{
    public class Arrange
    {
        /// <summary>
        /// 데이터 정의 정보
        /// </summary>
        [Flyweight("Arrange")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// Shared by every Flyweight instance and pre-incremented, so the first row constructed
            /// gets handle 1 and the third gets 3; after 65535 constructions the ushort wraps to 0.
            /// </summary>
            static ushort s_handleIndex = 0;

            /// <summary>
            /// This handle is the record key in the file table and the value Dummy serializes into
            /// its arrange index list.
            /// </summary>
            public ushort HandleIndex;

            public CodeRef<World.Flyweight> World;
            public CodeRef<Dummy.Flyweight> Dummy;
            public Integer Terrain;
            public Integer X;
            public Bool Direction;

            public Flyweight()
            {
                s_handleIndex++;
                HandleIndex = s_handleIndex;

                World = new CodeRef<World.Flyweight>("World", this);
                Dummy = new CodeRef<Dummy.Flyweight>("Dummy", this);

                Terrain = new Integer("Terrain", this);
                X = new Integer("X", this);
                Direction = new Bool("Direction", this);
            }
        }

        /// <summary>
        /// 확장 데이터
        /// </summary>
        private class Extend : IExtend
        {

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
                // World is dereferenced without a check, so every row is expected to link a world,
                // while Dummy is optional and tested for null.
                foreach (AFlyweight flyweight in Static.Instance.Container)
                {
                    Flyweight fly = (Flyweight)flyweight;
                    fly.World.Flyweight.ArrangeList.Add(fly);

                    if (fly.Dummy.Flyweight != null)
                    {
                        fly.Dummy.Flyweight.ArrangeList.Add(fly);
                    }
                }
            }

            public void OnAfterValidate()
            {
            }
        }

        /// <summary>
        /// 바이너리 접근자
        /// </summary>
        public class BinaryFlyweight
        {
            public ushort HandleIndex;

            private World.BinaryFlyweight world;
            public int worldIndex;
            /// <summary>
            /// Resolves worldIndex against the World binary container on first access and caches
            /// non-null results.
            /// </summary>
            public World.BinaryFlyweight World { get { if (world == null) { world = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchIndex(worldIndex); } return world; } }

            private Dummy.BinaryFlyweight dummy;
            public int dummyIndex;
            /// <summary>
            /// When the row had no dummy, Serialize stores 0 here, so this lookup then searches
            /// index 0.
            /// </summary>
            public Dummy.BinaryFlyweight Dummy { get { if (dummy == null) { dummy = Logic.NTable.NFlyweight.NDummy.Dummy.Static.Instance.BinaryContainer.SearchIndex(dummyIndex); } return dummy; } }
            
            public int Terrain;
            public int X;
            public bool Direction;
        }

        /// <summary>
        /// 접근자 생성, 파일로 내보내기
        /// </summary>
        public class Serializer : ISerializer
        {
            /// <summary>
            /// The writer argument is not used; records go through the file table opened by the
            /// Static constructor.
            /// </summary>
            public void Serialize(AWriter writerOld)
            {
                FileTable fileTable = Static.Instance.BinaryContainer.FileTable;
                foreach (AFlyweight flyweight in Static.Instance.Container)
                {
                    Flyweight table = (Flyweight)flyweight;
                    ushort eHandleIndex = table.HandleIndex;
                    int worldIndex = table.World.Flyweight.Index.Value;
                    // 0 is written to stand for a missing dummy.
                    int dummyIndex = table.Dummy.Flyweight != null ? table.Dummy.Flyweight.Index.Value : 0;
                    int terrain = table.Terrain.Value;
                    int x = table.X.Value;
                    bool direction = table.Direction.Value;

                    // The handle is given to AddWrite and then also written as the first field,
                    // which Deserialize reads back first; SearchIndex later requests a reader by
                    // the same handle.
                    fileTable.AddWrite(eHandleIndex);
                    fileTable.Write(eHandleIndex);
                    fileTable.Write(worldIndex);
                    fileTable.Write(dummyIndex);
                    fileTable.Write(terrain);
                    fileTable.Write(x);
                    fileTable.Write(direction);
                }
            }

            /// <summary>
            /// These hooks are empty because records are read one at a time through
            /// IndexContainer.SearchIndex.
            /// </summary>
            public void Deserialize(AReader reader)
            {
            }
               
            public void Link()
            {
            }
            public void Validate()
            {
            }
        }

        public class Static : Facade<Arrange.Flyweight>
        {
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }
            public IndexContainer BinaryContainer { get; private set; }

            public Static() : base(new Extend())
            {
                // The container owns the file table opened here, and Serialize fetches it back
                // from this container, so both writing and reading share one table.
                BinaryContainer = new IndexContainer(OpenFileTable( FileTable.Type.IndexOnly, false));
                SetSerializer(new Serializer());
            }

            public class IndexContainer
            {
                public FileTable FileTable { get; private set; }

                public IndexContainer(FileTable fileTable)
                {
                    FileTable = fileTable;
                }

                /// <summary>
                /// Returns null when the file table has no reader for the handle; otherwise it
                /// builds a new object on every call, with no caching.
                /// </summary>
                public Arrange.BinaryFlyweight SearchIndex(ushort index)
                {
                    AReader reader = FileTable.GetReader(index);
                    if (reader == null)
                    {
                        return null;
                    }

                    var flyweight = new Arrange.BinaryFlyweight();
                    Deserialize(flyweight, reader);
                    return flyweight;
                }

                /// <summary>
                /// Reads ushort, int, int, int, int and bool, in the same order Serialize wrote
                /// them; changing either side alone misaligns every later field.
                /// </summary>
                private void Deserialize(BinaryFlyweight flyweight, AReader reader)
                {
                    ushort eHandleIndex;
                    reader.Read(out eHandleIndex);

                    int worldIndex;
                    reader.Read(out worldIndex);
                    int dummyIndex;
                    reader.Read(out dummyIndex);
                    
                    int terrain;
                    reader.Read(out terrain);
                    int x;
                    reader.Read(out x);
                    bool direction;
                    reader.Read(out direction);

                    flyweight.HandleIndex = eHandleIndex;
                    flyweight.worldIndex = worldIndex;
                    flyweight.dummyIndex = dummyIndex;
                    flyweight.Terrain = terrain;
                    flyweight.X = x;
                    flyweight.Direction = direction;
                }
            }

        }
    }
}
