/*
 * Defines the dojo table: each row has a list of modes with level bounds, a time limit and a
 * potion cooldown in seconds. After each row loads, Extend.OnAfterLoad numbers its modes by
 * position into the row's ModeTree. Static is the singleton facade for the table.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;

namespace Logic.NTable.NFlyweight.NThemaDungeon
{
    public class MulungDojo
    {

        /// <summary>
        /// One dojo mode. No check here relates MinLevel to MaxLevel or bounds TimeLimit.
        /// </summary>
        public class ModeElement : AElement
        {
            public Integer MinLevel;
            public Integer MaxLevel;
            public Integer TimeLimit;
            public Integer PotionCoolTimeSecond;
            

            public ModeElement() : base()
            {

                this.MinLevel = new Integer("MinLevel", this);
                this.MaxLevel = new Integer("MaxLevel", this);
                this.TimeLimit = new Integer("TimeLimit", this);
                PotionCoolTimeSecond = new Integer("PotionCoolTimeSecond", this);
            }
        }


        [Flyweight("MulungDojo")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;

            public Elements<ModeElement> Mode;

            /// <summary>
            /// Filled only by OnAfterLoad, with keys from 0 to the mode count minus 1, in list
            /// order.
            /// </summary>
            Dictionary<int, ModeElement> modeTree = new Dictionary<int, ModeElement>();

            public Flyweight() : base()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                this.Mode = new Elements<ModeElement>("Mode", this);
            }

            public Dictionary<int, ModeElement> ModeTree
            {
                get
                {
                    return modeTree;
                }
            }
        }

        class Extend : IExtend
        {

            public Extend() : base()
            {

            }

            /// <summary>
            /// Keys come from a counter, not from any column. With three Mode elements, the keys
            /// are 0, 1 and 2 in element order, so the keys cannot collide.
            /// </summary>
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                var convertFlyweight = (flyweight as Flyweight);
                
                var i = 0;
                var iter = convertFlyweight.Mode.GetEnumerator();
                while (iter.MoveNext())
                {
                    var element = iter.Current;
                    convertFlyweight.ModeTree.Add(i, element);

                    i++;
                }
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
            public Static() : base(new Extend())
            {

            }

            static Static instance = new Static();
            public static Static Instance
            {
                get
                {
                    return instance;
                }
            }
        }

    }
}
