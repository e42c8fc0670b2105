/*
 * Defines the PlayTime table and exposes it through the Static singleton facade. Each row holds an
 * Index and two integer columns, PlayMin and Cost. The Extend hooks given to that facade do
 * nothing, and no serializer is registered here.
 */
namespace Logic.NTable.NFlyweight.NMiniDungeon
{
    using System;
    using System.Collections.Generic;

    using Swift.Infra.NFlyweight;
    using Index = Swift.Infra.NFlyweight.Index;

    public partial class PlayTime
    {
        [Flyweight("PlayTime")]
        public class Flyweight : AFlyweight
        {
            public Index Index;
            public Integer PlayMin;
            public Integer Cost;

            public Flyweight()
            {
                Index = new Index("Index", this);
                PlayMin = new Integer("PlayMin", this);
                Cost = new Integer("Cost", this);
            }
        }
    }

    public partial class PlayTime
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

    public partial class PlayTime
    {
        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// Created once when the Static type initializes; every caller of Instance shares this
            /// object.
            /// </summary>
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
