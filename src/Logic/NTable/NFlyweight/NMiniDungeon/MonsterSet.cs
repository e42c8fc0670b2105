/*
 * Defines the MonsterSet table. Each row carries an Index, a StartPlace reference that resolves by
 * code to a Place row, and a list of Dummy elements. Each Dummy holds two code references into the
 * Dummy table. On first read it turns them into binary Dummy records taken from that table's
 * binary container, and caches the result. The Static singleton is the facade for the table; its
 * Extend load, link and validate hooks do nothing.
 */
namespace Logic.NTable.NFlyweight.NMiniDungeon
{
    using System;
    using System.Collections.Generic;

    using Swift.Infra.NFlyweight;
    using Index = Swift.Infra.NFlyweight.Index;

    using Logic.NTable.NFlyweight.NWorld;

    public partial class MonsterSet
    {
        [Flyweight("MonsterSet")]
        public class Flyweight : AFlyweight
        {
            public Index Index;
            public CodeRef<Place.Flyweight> StartPlace;
            public Elements<Dummy> Dummys;

            public Flyweight()
            {
                Index = new Index("Index", this);
                StartPlace = new CodeRef<Place.Flyweight>("StartPlace", this);
                Dummys = new Elements<Dummy>("Dummys", this);
            }

            public class Dummy : AElement
            {
                public CodeRef<NDummy.Dummy.Flyweight> ToolkitCodeA;
                public CodeRef<NDummy.Dummy.Flyweight> ToolkitCodeB;

                private NDummy.Dummy.BinaryFlyweight dummyA;
                private NDummy.Dummy.BinaryFlyweight dummyB;

                public Dummy()
                {
                    // ToolkitCodeA and ToolkitCodeB are registered under the names "CodeA" and
                    // "CodeB", not under their field names.
                    ToolkitCodeA = new CodeRef<NDummy.Dummy.Flyweight>("CodeA", this);
                    ToolkitCodeB = new CodeRef<NDummy.Dummy.Flyweight>("CodeB", this);
                }

                /// <summary>
                /// Searches the Dummy binary container for ToolkitCodeA on first use and caches the
                /// record. If the search yields null, nothing is cached and every later read
                /// searches again. The result depends on what that container holds when this is
                /// read.
                /// </summary>
                public NDummy.Dummy.BinaryFlyweight CodeA
                {
                    get
                    {
                        if (null == dummyA)
                        {
                            dummyA = NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(ToolkitCodeA.Value);
                        }
                        return dummyA;
                    }
                }
                /// <summary>
                /// Same lookup as CodeA, using ToolkitCodeB and its own cache field.
                /// </summary>
                public NDummy.Dummy.BinaryFlyweight CodeB
                {
                    get
                    {
                        if (null == dummyB)
                        {
                            dummyB = NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode(ToolkitCodeB.Value);
                        }
                        return dummyB;
                    }
                }
            }
        }
    }

    public partial class MonsterSet
    {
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
    }

    public partial class MonsterSet
    {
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

            public Static() : base(new Extend())
            {
            }
        }
    }
}
