/*
 * Defines the chat balloon flyweight table, whose rows have a Code and an Index column and are
 * registered under the name "ChatBalloon". Its Extend hooks are empty, so rows stay exactly as
 * loaded, and Static.Instance is the shared facade for reading them.
 */
using System;
using System.Collections.Generic;

namespace Logic.NTable.NFlyweight.NAgent
{
    using Swift.Infra.NFlyweight;

    // 말풍선 카테고리
    public class ChatBalloon
    {
        [Flyweight("ChatBalloon")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;

            public Flyweight()
            {
                // Each column is built with its table column name and this row as its owner.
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
