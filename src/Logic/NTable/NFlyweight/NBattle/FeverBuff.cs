/*
 * Defines "FeverBuff" table rows with Money, PCLevel, MaxPoint, TimeLength and IconName columns,
 * plus a MinMode and a MaxMode that each hold a Description and a Probability. Reading a row's
 * UserDefine triggers a one-time pass over the Static facade's container. That pass chains every
 * row to its neighbours in container order and marks rows with zero Money as Provide. The Extend
 * hooks do nothing.
 */
namespace Logic.NTable.NFlyweight.NBattle
{
    using System;
    using System.Collections.Generic;
    using Swift;
    using Swift.Infra.NFlyweight;
    using Index = Swift.Infra.NFlyweight.Index;

    public class FeverBuff
    {
        [Flyweight("FeverBuff")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public FeverBuff.Flyweight.Mode MaxMode;
            public Integer MaxPoint;
            public FeverBuff.Flyweight.Mode MinMode;
            public Integer Money;
            public Index Index;
            public Text IconName;
            public Integer PCLevel;
            /// <summary>
            /// Filled only by UpdateLink; read it through UserDefine so the links exist first.
            /// </summary>
            internal FeverBuff.Flyweight.UserDefineClass userDefine = new FeverBuff.Flyweight.UserDefineClass();
            public Integer TimeLength;

            public Flyweight()
            {
                this.Code = new Code("Code", this);
                this.Index = new Index("Index", this);
                this.PCLevel = new Integer("PCLevel", this);
                this.Money = new Integer("Money", this);
                // Provide starts false; UpdateLink sets it to true only for rows whose Money is
                // zero and never clears it.
                this.userDefine.Provide = false;
                this.MaxPoint = new Integer("MaxPoint", this);
                this.TimeLength = new Integer("TimeLength", this);
                this.MinMode = new FeverBuff.Flyweight.Mode("MinMode", this);
                this.MaxMode = new FeverBuff.Flyweight.Mode("MaxMode", this);
                this.IconName = new Text("IconName", this);
            }

            public FeverBuff.Flyweight.UserDefineClass UserDefine
            {
                get
                {
                    // Builds the links lazily on first access; because UpdateLink runs only once,
                    // rows added to the container afterwards are not chained.
                    FeverBuff.Static.Instance.UpdateLink();
                    return this.userDefine;
                }
            }

            public class Mode : SubFlyweight
            {
                public Text Description;
                public Integer Probability;

                public Mode(string name, AFlyweight flyweight) : base(name, flyweight)
                {
                    this.Description = new Text("Description", this);
                    this.Probability = new Integer("Probability", this);
                }
            }

            public class UserDefineClass
            {
                public FeverBuff.Flyweight nextFlyweight;
                public FeverBuff.Flyweight prevFlyweight;
                public bool Provide;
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

        public class Static : Facade<FeverBuff.Flyweight>
        {
            /// <summary>
            /// Set once the chain has been built and never reset, so UpdateLink does its work at
            /// most once per facade.
            /// </summary>
            private bool link;
            private static FeverBuff.Static instance = new FeverBuff.Static();

            public Static() : base(new FeverBuff.Extend())
            {
            }

            public static FeverBuff.Static Instance
            {
                get
                {
                    return instance;
                }
            }

            internal void UpdateLink()
            {
                if (link)
                {
                    return;
                }
                link = true;
                FeverBuff.Flyweight prevFlyweight = null;
                foreach (AFlyweight flyweight in Instance.Container)
                {
                    FeverBuff.Flyweight current = flyweight as FeverBuff.Flyweight;
                    if (current.Money.Value == 0)
                    {
                        current.userDefine.Provide = true;
                    }
                    // Example for container rows A (Money 0), B and C: A gets prev null and
                    // Provide true, B gets prev A and sets A's next to B, and C gets prev B and
                    // sets B's next to C.
                    current.userDefine.prevFlyweight = prevFlyweight;
                    // Cleared here so the last row in the container ends with no next; each
                    // earlier row's next is filled in when its successor is visited.
                    current.userDefine.nextFlyweight = null;
                    if (prevFlyweight != null)
                    {
                        prevFlyweight.userDefine.nextFlyweight = current;
                    }
                    prevFlyweight = current;
                }
            }
        }
    }
}
