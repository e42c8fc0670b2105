/*
 * Defines the client item-layer animation table, whose rows list extra frame pairs, and builds a
 * per-row lookup from each LinkFrame to its Frame as the row loads. The facade is created lazily
 * on first access.
 */
using System;
using System.Collections.Generic;
using Swift.Infra.NSheet;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;

namespace ClientLogic.Table.NFlyweight.NItemLayer
{
    public class Animation
	{
        [Flyweight ("Client.ItemLayerAnimation")]
        public class Flyweight : AFlyweight
        {
            public Index Index;
            public Code Code;
            public Swift.Infra.NFlyweight.Elements<ExtraElements> Extra;

            /// <summary>
            /// Filled in OnAfterLoad, with LinkFrame as the key and Frame as the value. Example:
            /// extras (Frame 4, LinkFrame 10) and (Frame 6, LinkFrame 20) give {10: 4, 20: 6}.
            /// </summary>
            public Dictionary<int, int> ExtraTree = new Dictionary<int, int>();
            public Flyweight()
            {
                Index = new Index("Index", this);
                Code = new Code("Code", this);
                Extra = new Elements<ExtraElements>("Extra", this);
            }
            
            public class ExtraElements : AElement
            {
                public Integer Frame;
                public Integer LinkFrame;
                public ExtraElements()
                {
                    Frame = new Integer("Frame", this);
                    LinkFrame = new Integer("LinkFrame", this);
                }
            }
        }
        
        class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight aflyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
                Flyweight flyweight = aflyweight as Flyweight;

                // A row without extras keeps an empty tree.
                if(flyweight.Extra.Count == 0)
                    return;

                foreach(Flyweight.ExtraElements elem in flyweight.Extra)
                {
                    // Dictionary.Add throws if two extras in one row share a LinkFrame, so
                    // LinkFrame values must be unique within a row.
                    flyweight.ExtraTree.Add(elem.LinkFrame.Value, elem.Frame.Value);
                }
            }

            public void OnAfterLink() { }
            public void OnAfterValidate() { }
        }
        
        public class Static : Facade<Flyweight>
        {
            private static Static instance = null;
            
            public static Static Instance
            {
                get
                {
                    // The facade and its Extend come into existence only on the first Instance
                    // read.
                    if (instance == null)
                    {
                        instance = new Static();
                    }
                    return Static.instance;
                }
            }
            
            public Static() : base(new Animation.Extend())
            {
            }
        }
    }
}
