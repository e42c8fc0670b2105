/*
 * Defines the bag table: each row has an Index, a slot count and a cash cost. After linking,
 * Extend chains each row to the one enumerated after it through Next and records the last row as
 * MaxFlyweight on the shared Static facade. This lets code step from one bag row to the next and
 * reach the final one directly.
 */
using System;
using System.Collections.Generic;

namespace Logic.NTable.NFlyweight.NBag
{
    using Swift.Infra.NFlyweight;

    public class Bag
    {
        [Flyweight("Bag")]
        public class Flyweight : AFlyweight
        {
            public Index Index;
            public Integer ExpandedSlot;                // 가방 칸수
            public Integer RequiredCash;                // 인출 가격

            /// <summary>
            /// Set by OnAfterLink; it stays null on the last row of the chain.
            /// </summary>
            public Flyweight Next;

            public Flyweight()
            {
                this.Index = new Index("Index", this);
                this.ExpandedSlot = new Integer("ExpandedSlot", this);
                this.RequiredCash = new Integer("RequiredCash", this);
            }
        }

        private class Extend : IExtend
        {
            public Extend()
            {
            }

            #region IExtend

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            /// <summary>
            /// Example: rows A, B and C in container order give A.Next = B, B.Next = C, C.Next null
            /// and MaxFlyweight = C. An empty container leaves MaxFlyweight null. The chain follows
            /// the container's enumeration order.
            /// </summary>
            public void OnAfterLink()
            {
                Flyweight prevFlyweight = null;    

                foreach (var outerIt in Static.Instance.Container)
                {
                    var flyweight = outerIt as Flyweight;

                    if(prevFlyweight == null)
                    {
                        prevFlyweight = flyweight;
                    }
                    else
                    {
                        prevFlyweight.Next = flyweight;
                        prevFlyweight = flyweight;
                    }
                }

                // After the loop, prevFlyweight is the last row enumerated, or null if there were
                // none.
                Static.Instance.maxFlyweight = prevFlyweight;
            }

            public void OnAfterValidate()
            {
            }

            #endregion
        }

        public class Static : Facade<Flyweight>
        {
            #region static

            private static Static instance = new Static();

            public static Static Instance { get { return Static.instance; } }

            #endregion

            #region variable

            /// <summary>
            /// Internal so that Extend can set it; other code reads it through MaxFlyweight.
            /// </summary>
            internal Flyweight maxFlyweight;

            #endregion

            #region property

            public Flyweight MaxFlyweight { get { return this.maxFlyweight; } }

            #endregion

            public Static()
                : base(new Extend())
            {
            }
        }
    }
}
