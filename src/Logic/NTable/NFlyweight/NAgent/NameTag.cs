/*
 * Defines the name tag flyweight table, registered under "NameTag", with a Code and an Index
 * column per row. The Extend hooks do nothing after load, link or validate, and Static.Instance is
 * the single facade through which rows are read.
 */
using System;
using System.Collections.Generic;

namespace Logic.NTable.NFlyweight.NAgent
{
    using Swift.Infra.NFlyweight;

    public class NameTag
    {
        [Flyweight("NameTag")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;

            public Flyweight()
            {
                // Each column receives its column name and this row as its owner.
                this.Code = new Code("Code", this);
                this.Index = new Index("Index", this);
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
            #region static

            private static Static instance = new Static();

            public static Static Instance { get { return Static.instance; } }

            #endregion

            
            public Static()
                : base(new Extend())
            {
            }
        }
    }
}
