/*
 * Gender rows each hold a Code, an Index, a Language text and an IconName text. The columns are
 * built in the row constructor, the Extend hooks are empty, and Static is the one shared facade
 * that serves the rows.
 */
using Swift.Infra.NFlyweight;
using System.Collections.Generic;

namespace Logic.NTable.NFlyweight.NStatic
{
    public class Gender
    {
        [Flyweight("Gender")]
        public class Flyweight : AFlyweight
        {
            public readonly Code Code;
            public readonly Index Index;
            public readonly Text Language;
            public readonly Text IconName;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);
                Language = new Text("Language", this);
                IconName = new Text("IconName", this);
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

        public class Static: Facade<Flyweight>
        {
            /// <summary>
            /// Built once when Static is first touched; Instance hands out this same object every
            /// time.
            /// </summary>
            private static readonly Static instance = new Static();
            public static Static Instance { get { return instance; } }
            public Static() : base(new Extend()) { }
        }
    }
}
