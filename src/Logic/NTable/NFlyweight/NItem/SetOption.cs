/*
 * Defines SetOption rows, each with a code, an index and an Option sub-record, and exposes them
 * through an eagerly created singleton facade. After each row loads, OnAfterLoad passes the raw
 * column dictionary to Option.Load with an empty string as the first argument.
 */
namespace Logic.NTable.NFlyweight.NItem
{
    public class SetOption
    {
        #region Flyweight
        [Swift.Infra.NFlyweight.Flyweight("SetOption")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Index Index;
            public NSubFlyweight.Option Option;

            public Flyweight()
            {
                this.Code = new Swift.Infra.NFlyweight.Code("Code", this);
                this.Index = new Swift.Infra.NFlyweight.Index("Index", this);
                // Option is built without a name and owner, unlike Code and Index, so its values
                // are filled by the explicit Load call in OnAfterLoad.
                this.Option = new NSubFlyweight.Option();
            }
        }

        #endregion

        #region Extend
        class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
                Flyweight setOption = flyweight as Flyweight;
                setOption.Option.Load(string.Empty, row);
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }
        #endregion

        #region Static
        public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            public Static() : base(new Extend())
            {
            }

            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

        }
        #endregion
    }
}
