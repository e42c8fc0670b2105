/*
 * Defines the item layer table, whose rows pair a code with an integer Offset, together with a
 * lazily created singleton facade for lookups. ImgDataExtra.Export looks up layer codes here and
 * stores each Offset as a byte.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;

namespace ClientLogic.Table.NFlyweight.NItemLayer
{
    public class ItemLayer
    {
        //############################################################

        [Flyweight("Client.ItemLayer")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            /// <summary>
            /// Export casts this to a byte, so values above 255 keep only their low 8 bits.
            /// </summary>
            public Integer Offset;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Offset = new Integer("Offset", this);
            }
        }

        private class Extend : IExtend
        {
            public Extend() { }
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row) { }
            public void OnAfterLink() { }
            public void OnAfterValidate() { }
        }

        //############################################################

        public class Static : Facade<Flyweight>
        {
            public Static() : base(new Extend())
            {
            }

            private static Static instance = null;

            public static Static Instance
            {
                get
                {
                    if (instance == null) instance = new Static();
                    return instance;
                }
            }
        }
    }
}
