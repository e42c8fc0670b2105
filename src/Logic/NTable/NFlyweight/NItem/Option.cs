/*
 * Defines the Option flyweight: an index, a code, and a Sort text column. After load, the Extend
 * hook given to the Static singleton facade parses Sort into the Type enum and stores the result
 * in SortType.
 */
namespace Logic.NTable.NFlyweight.NItem
{
    public class Option
    {
        public enum Type
        {
            Integer,
            Percent,
            Permill,
            Boolean
        }
        [Swift.Infra.NFlyweight.Flyweight("Option")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public Swift.Infra.NFlyweight.Index Index;
            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Text Sort;
            /// <summary>
            /// Not a named column. Extend.OnAfterLoad sets it from Sort.
            /// </summary>
            public Type SortType;

            public Flyweight() 
            {
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
                Sort = new Swift.Infra.NFlyweight.Text("Sort", this);
            }
        }

        class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend() { }

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
                Flyweight instance = (Flyweight)flyweight;

                // Enum.Parse is case-sensitive in this overload, so "Percent" works but "percent"
                // throws ArgumentException. It also accepts numeric text, so "2" gives Permill.
                instance.SortType = (Type)System.Enum.Parse(typeof(Type), instance.Sort.Value);
            }

            public void OnAfterLink() { }

            public void OnAfterValidate() { }
        }

        public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            static Static instance = new Static();
            public static Static Instance
            {
                get { return instance; }
            }
            public Static() : base(new Extend()) { }
        }
    }
}
