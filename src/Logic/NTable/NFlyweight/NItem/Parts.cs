/*
 * Defines the Parts flyweight. Each part has a code, a count that defaults to 1, a visibility
 * flag, and two lists of references to other parts. The Static facade builds a two-way graph from
 * the below-parts lists. Each part's dicBelowParts maps the codes it lists, and each listed part's
 * dicAboveParts maps back to it. This linking waits until DicBelowParts or DicAboveParts is first
 * read, then runs once over the whole container.
 */
using System.Collections.Generic;

using Swift.Infra.NFlyweight;

namespace Logic.NTable.NFlyweight.NItem
{
    public class Parts
    {
        public class BelowParts : AElement
        {
            public CodeRef<Flyweight> CodeRef;

            public BelowParts()
            {
                CodeRef = new CodeRef<Flyweight>("Code", this);
            }
        }

        /// <summary>
        /// Kept only as elements. UpdateLink builds maps from BelowParts alone, not from these.
        /// </summary>
        public class IncompatibleParts : AElement
        {
            public CodeRef<Flyweight> CodeRef;

            public IncompatibleParts()
            {
                CodeRef = new CodeRef<Flyweight>("Code", this);
            }
        }

        [Flyweight("Parts")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Integer Count;
            public Bool Visible;

            public Elements<BelowParts> BelowPartsElements;

            public Elements<IncompatibleParts> IncompatiblePartsElements;
            

            /// <summary>
            /// Filled by Static.UpdateLink, not at load. Read it through DicBelowParts, which
            /// triggers the linking first.
            /// </summary>
            internal Dictionary<string, Parts.Flyweight> dicBelowParts = new Dictionary<string, Parts.Flyweight>();

            internal Dictionary<string, Parts.Flyweight> dicAboveParts = new Dictionary<string, Parts.Flyweight>();

            public Dictionary<string, Parts.Flyweight> DicBelowParts
            {
                get { Parts.Static.Instance.UpdateLink(); return dicBelowParts; }
            }

            public Dictionary<string, Parts.Flyweight> DicAboveParts
            {
                get { Parts.Static.Instance.UpdateLink(); return dicAboveParts; }
            }
            public Flyweight()
            {
                Code = new Code("Code", this);
                Count = new Integer("Count", this);
                Visible = new Bool("Visible", this);
                BelowPartsElements = new Elements<BelowParts>("BelowParts", this);

                IncompatiblePartsElements = new Elements<IncompatibleParts>("IncompatibleParts", this);

                Count.SetDefault(1);

            }
        }

        class Extend : IExtend
        {
            public Extend() { }

            public void OnAfterLoad(AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {

            }

            public void OnAfterLink() { }

            public void OnAfterValidate() { }

        }

        public class Static : Facade<Flyweight>
        {
            static Static instance = new Static();
            public static Static Instance
            {
                get { return instance; }
            }

            bool link;

            /// <summary>
            /// Walks every loaded part and, for each of its below-parts references, fills both
            /// directions of the link.
            /// </summary>
            internal void UpdateLink()
            {
                // The flag is set before the loop, so every later call returns at once without
                // adding entries again.
                if (link) return;
                link = true;

                foreach (AFlyweight element in Instance.Container)
                {
                    Flyweight flyweight = element as Flyweight;
                    foreach (var below in flyweight.BelowPartsElements)
                    {
                        Flyweight belowParts = below.CodeRef.Flyweight;
                        flyweight.dicBelowParts.Add(belowParts.Code.Value, belowParts);
                        // Example: if part A lists B below it, A.dicBelowParts["B"] is B and
                        // B.dicAboveParts["A"] is A. If a parent lists the same part twice, or two
                        // parents share a code, Dictionary.Add throws on the repeated key.
                        belowParts.dicAboveParts.Add(flyweight.Code.Value, flyweight);
                    }
                }
            }

            public Static() : base(new Extend()) { }

        }
    }
}
