/*
 * Defines the ItemPeriodType flyweight, whose entries carry only a code. LabelPeriod.Type refers
 * to them by that code. The Extend hooks given to the Static singleton facade are empty, so
 * nothing is derived or checked after load.
 */
namespace Logic.NTable.NFlyweight.NItem
{
    public class PeriodType
    {
        [Swift.Infra.NFlyweight.Flyweight("ItemPeriodType")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public Swift.Infra.NFlyweight.Code Code;
            public Flyweight()
            {
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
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
