/*
 * Describes one row of the ItemCompose table as a flyweight whose fields each bind to a named
 * sheet column. All loaded rows are reached through a single shared facade. That facade is built
 * with an extension whose load, link and validate hooks are empty, so nothing runs after those
 * stages for this table.
 */
namespace Assets.Scripts.Logic.NTable.NFlyweight.NItem
{
    public class Compose
    {
        [Swift.Infra.NFlyweight.Flyweight("ItemCompose")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            /// <summary>
            /// Each field is created with its column name and this row as owner, which ties the
            /// value to that column when the sheet is read.
            /// </summary>
            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Text WeaponType;
            public Swift.Infra.NFlyweight.Text Grade;
            public Swift.Infra.NFlyweight.Integer64 ComposeMoney;
            public Swift.Infra.NFlyweight.Text GrowUpMaterialItem;
            public Swift.Infra.NFlyweight.Integer GrowUpMaterialCount;
            public Swift.Infra.NFlyweight.Integer64 GrowUpMoney;

            public Flyweight()
            {
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
                WeaponType = new Swift.Infra.NFlyweight.Text("WeaponType", this);
                Grade = new Swift.Infra.NFlyweight.Text("Grade", this);
                // The field is ComposeMoney, but it binds to the column named Money, so the sheet
                // header must be Money.
                ComposeMoney = new Swift.Infra.NFlyweight.Integer64("Money", this);
                GrowUpMaterialItem = new Swift.Infra.NFlyweight.Text("GrowUpMaterialItem", this);
                GrowUpMaterialCount = new Swift.Infra.NFlyweight.Integer("GrowUpMaterialCount", this);
                GrowUpMoney = new Swift.Infra.NFlyweight.Integer64("GrowUpMoney", this);
            }

            private class Extend : Swift.Infra.NFlyweight.IExtend
            {
                public Extend() { }
                public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row) { }
                public void OnAfterLink() { }
                public void OnAfterValidate() { }
            }

            public class Static : Swift.Infra.NFlyweight.Facade<Compose.Flyweight>
            {
                /// <summary>
                /// Created eagerly when the type is first used, so every caller of Instance shares
                /// this one facade and its rows.
                /// </summary>
                private static Compose.Flyweight.Static instance = new global::Assets.Scripts.Logic.NTable.NFlyweight.NItem.Compose.Flyweight.Static();
                public static Compose.Flyweight.Static Instance
                {
                    get { return instance; }
                }

                public Static() : base(new Extend())
                {
                }
            }
        }
    }
}
