/*
 * Defines the PackagePlace flyweight: a code, an index and a Limit flag, referred to by code from
 * Package.Place. All three Extend hooks are empty, so nothing is derived after load.
 */
namespace Logic.NTable.NFlyweight.NItem
{
    public class PackagePlace
    {
		[Swift.Infra.NFlyweight.Flyweight("PackagePlace")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Index Index;
            /// <summary>
            /// No SetDefault call is made for this flag, unlike Bonus in PackageItems or Infinite
            /// in LabelPeriod.
            /// </summary>
            public Swift.Infra.NFlyweight.Bool Limit;

            public Flyweight()
            {
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
                Limit = new Swift.Infra.NFlyweight.Bool("Limit", this);
            }
        }
        class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend() { }
            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) { }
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
