/*
 * Storage rows each have an Index, an ExpandedSlot count and a Condition sub-record with Level and
 * Cash. Rows are chained lazily: the first read of a row's Next or of Static.MaxFlyweight calls
 * UpdateLink. UpdateLink links each row to the one after it in container order and remembers the
 * last row as MaxFlyweight.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;

namespace Logic.NTable.NFlyweight.NStorage
{
    public class Storage
    {
        [Flyweight("Storage")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// Groups the Level and Cash columns under the Condition name inside the owning row.
            /// </summary>
            public class SubCondition : SubFlyweight
            {
                public readonly Integer Level;
                public readonly Integer Cash;

                public SubCondition(string name, AFlyweight flyweight) : base(name, flyweight)
                {
                    Level = new Integer("Level", this);
                    Cash = new Integer("Cash", this);
                }
            }

            public readonly Index Index;
            public readonly Integer ExpandedSlot;
            public readonly SubCondition Condition;
            /// <summary>
            /// Written by UpdateLink; the last row in container order keeps null.
            /// </summary>
            internal Flyweight next;
            public Flyweight Next
            {
                get
                {
                    Static.Instance.UpdateLink();
                    return next;
                }
            }

            public Flyweight()
            {
                Index = new Index("Index", this);
                ExpandedSlot = new Integer("ExpandedSlot", this);
                Condition = new SubCondition("Condition", this);
            }
        }

        private class Extend : IExtend
        {
            public Extend()
            {
            }

            #region implemented abstract members of IExtend

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }

            #endregion
        }

        public class Static : Facade<Flyweight>
        {
            private static readonly Static instance = new Static();
            public static Static Instance { get { return instance; } }
            public Static() : base(new Extend()) { }

            private Flyweight maxFlyweight;
            public Flyweight MaxFlyweight
            {
                get
                {
                    UpdateLink();
                    return maxFlyweight;
                }
            }

            internal void UpdateLink()
            {
                // MaxFlyweight doubles as the done flag. With an empty container it stays null, so
                // the loop is repeated on every call and finds nothing.
                if (maxFlyweight != null)
                    return;

                Flyweight prevFlyweight = null;
                foreach (var afr in Instance.Container)
                {
                    var flyweight = afr as Flyweight;
                    // The first row only becomes the previous one, and each later row is linked
                    // from its predecessor: with three rows A, B, C this sets A.next = B and
                    // B.next = C.
                    if (prevFlyweight == null)
                    {
                        prevFlyweight = flyweight;
                        continue;
                    }
                    prevFlyweight.next = flyweight;
                    prevFlyweight = flyweight;
                }
                // With a single row, MaxFlyweight is that row and its next stays null.
                Instance.maxFlyweight = prevFlyweight;
            }


        }
    }
}
