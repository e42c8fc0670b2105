/*
 * Defines the JewelGrade flyweight. Each entry has a code, an index, an EJewelGrade taken from the
 * code, and an optional JewelTransform block. That block holds a cost and a list of sets, each
 * with a rate and a target item. The Extend hook sets the enum from the code after load and fails
 * the load on unknown codes. Each set finds its target item lazily through the Item facade's
 * binary container and keeps the result.
 */
using Swift.Infra.NFlyweight;

namespace Logic.NTable.NFlyweight.NItem
{
    public class JewelGrade
    {
        [Flyweight("JewelGrade")]
        public class Flyweight : AFlyweight
        {
            /// <summary>
            /// Underlying values follow the order of declaration: C=0, B=1, A=2, S=3, SS=4.
            /// </summary>
            public enum EJewelGrade
            {
                C,
                B,
                A,
                S,
                SS
            }

            public Code Code;
            public Index Index;
            public EJewelGrade eJewelGrade;

            public JewelTransformClass JewelTransform;
            public class JewelTransformClass : SubFlyweight
            {
                public Elements<Set> Sets;
                public class Set : AElement
                {
                    public Integer Rate;
                    public CodeRef<NFlyweight.NItem.Item.Flyweight> transformCode;
                    private NFlyweight.NItem.Item.BinaryFlyweight item;
                    /// <summary>
                    /// On first read, looks up the item by transformCode.Value and caches it in
                    /// item. If the search returns null, item stays null and the lookup runs again
                    /// on the next read.
                    /// </summary>
                    public NFlyweight.NItem.Item.BinaryFlyweight TransformCode
                    {
                        get
                        { 
                            if (item == null)
                            {
                                item = NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(transformCode.Value);
                            }
                            return item;
                        }
                    }

                    public Set() 
                    { 
                        Rate = new Integer("Rate", this);
                        transformCode = new CodeRef<NFlyweight.NItem.Item.Flyweight>("TransformCode", this);

                        transformCode.SetNullable();
                    }
                }
                public Integer Cost;

                public JewelTransformClass(string name, AFlyweight flyweight)
                    :
                    base(name, flyweight)
                {

                    Sets = new Elements<Set>("Sets", this);
                    Cost = new Integer("Cost", this);
                    Cost.SetDefault(0);

                }
            }

            public Flyweight()
            {
                Code = new Code("Code", this);
                Index = new Index("Index", this);

                JewelTransform = new JewelTransformClass("JewelTransform", this);

                JewelTransform.SetNullable();
            }
        }
        class Extend : IExtend
        {
            public Extend() { }

            public void OnAfterLoad(AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
                Flyweight instance = (Flyweight)flyweight;

                // Exact, case-sensitive comparison against the five grade names, so "ss" or "s"
                // goes to the failure branch.
                if (instance.Code.Value.Equals("C"))
                {
                    instance.eJewelGrade = Flyweight.EJewelGrade.C;
                }
                else if (instance.Code.Value.Equals("B"))
                {
                    instance.eJewelGrade = Flyweight.EJewelGrade.B;
                }
                else if (instance.Code.Value.Equals("A"))
                {
                    instance.eJewelGrade = Flyweight.EJewelGrade.A;
                }
                else if (instance.Code.Value.Equals("S"))
                {
                    instance.eJewelGrade = Flyweight.EJewelGrade.S;
                }
                else if (instance.Code.Value.Equals("SS"))
                {
                    instance.eJewelGrade = Flyweight.EJewelGrade.SS;
                }
                else
                {
                    Swift.Infra.NSheet.Static.Error.CriticalLoadFail("JewelGrade", "Not Exist JewelGrade : " + instance.Code.Value, "존재하지 않는 JewelGrade : " + instance.Code.Value);
                }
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

            public Static()
                : base(new Extend())
            { }
        }
    }
}
