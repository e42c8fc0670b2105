/*
 * Defines the JewelOption flyweight. Code and Index are registered as named columns, and an Option
 * sub-flyweight is filled by hand. The Extend hook given to the Static singleton facade loads
 * Option from the same row dictionary the hook receives.
 */
namespace Logic.NTable.NFlyweight.NItem
{
    public class JewelOption
    {
        [Swift.Infra.NFlyweight.Flyweight("JewelOption")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Index Index;
            public NTable.NSubFlyweight.Option Option;

            public Flyweight()
            {
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
                // Created without a name or owner, unlike Code and Index. Its values come from the
                // explicit Load call in Extend.OnAfterLoad.
                Option = new NTable.NSubFlyweight.Option();
            }
        }
        class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend() { }

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
                Flyweight instance = (Flyweight)flyweight;

                instance.Option.Load(string.Empty, row);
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

            public Static()
                : base(new Extend())
            { }
        }
    }
}
