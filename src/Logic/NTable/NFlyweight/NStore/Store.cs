/*
 * Defines the store table: each store has a type, a main-tab label, a list of currency titles, and
 * either one main catalog or a list of sub-tab catalogs. Extend.OnAfterValidate walks every store.
 * It fills Static.CatalogTree, mapping each sub-tab catalog's Index to the store that holds it. It
 * then reports rule breaks through the sheet error sink: a title with EventCoin or GoldApplePiece
 * money must carry an item code, and a store must have either a main catalog or sub-tabs, never
 * both or neither. Static is the singleton that holds the store-type and title cost-type
 * registers.
 */
using System.Collections.Generic;

using Swift.Infra.NFlyweight;

namespace Logic.NTable.NFlyweight.NStore
{
    public class Store
    {
        [Flyweight("Store")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;

            /// <summary>
            /// Bound to StoreTypeRegister, which holds the two store-type names registered in
            /// Static.
            /// </summary>
            public StrategyRef StoreType;
            public Text MainTabLanguage;
            public Elements<Title> TitleList;
            public CodeRef<Catalog.Flyweight> MainTabCatalogCode;
            public Elements<SubTab> SubTabList;

            public Flyweight() : base()
            {
                this.Code = new Code("Code", this);
                this.Index = new Index("Index", this);

                StoreType = new StrategyRef("StoreType", this, Static.Instance.StoreTypeRegister);

                MainTabLanguage = new Text("MainTabLanguage", this);
                TitleList = new Elements<Title>("Title", this);
                MainTabCatalogCode = new CodeRef<Catalog.Flyweight>("MainTabCatalogCode", this);
                SubTabList = new Elements<SubTab>("SubTab", this);

                // The main catalog may be blank; OnAfterValidate treats a null linked Flyweight as
                // "no main catalog".
                MainTabCatalogCode.SetNullable();


            }
            

            /// <summary>
            /// One currency shown in a store's title. MoneyType is bound to TitleCostTypeRegister.
            /// The item code is optional, but OnAfterValidate requires it for two of the money
            /// types.
            /// </summary>
            public class Title : AElement
            {
                public StrategyRef MoneyType;
                public Text MoneyIcon;
                CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight> moneyItemCode;
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight item;

                public Title() : base()
                {
                    MoneyType = new StrategyRef("MoneyType", this, Static.Instance.TitleCostTypeRegister);
                    MoneyIcon = new Text("MoneyIcon", this);
                    moneyItemCode = new CodeRef<Logic.NTable.NFlyweight.NItem.Item.Flyweight>("MoneyItemCode", this);

                    moneyItemCode.SetNullable();
                }
                /// <summary>
                /// Lazy lookup of the money item in the Item table's BinaryContainer. A null result
                /// is not cached, so the search repeats on each read.
                /// </summary>
                public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight MoneyItemCode
                {
                    get
                    {
                        if (item == null)
                        {
                            item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(moneyItemCode.Value);
                        }

                        return item;
                    }
                }

                /// <summary>
                /// Exposes the raw code string, so validation can test it for emptiness without
                /// running an item lookup.
                /// </summary>
                public string MoneyItemCodeValue
                {
                    get
                    {
                        return moneyItemCode.Value;
                    }
                }
            }

            public class SubTab : AElement
            {
                public Text Language;
                public CodeRef<Catalog.Flyweight> CatalogCode;

                public SubTab() : base()
                {
                    Language = new Text("Language", this);
                    CatalogCode = new CodeRef<Catalog.Flyweight>("CatalogCode", this);

                }
            }
        }






        class Extend : IExtend
        {
            public Extend() : base()
            {
            }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            /// <summary>
            /// All checks share one error_message variable, which is overwritten for each failure.
            /// Each failure message carries the store's Code, so reports can be traced back to a
            /// row.
            /// </summary>
            public void OnAfterValidate()
            {
                string error_message = string.Empty;

                var iter = Static.Instance.Container.GetEnumerator();
                while (iter.MoveNext())
                {
                    var storeFlyweight = (iter.Current as Flyweight);

                    // A catalog Index becomes an int dictionary key. Dictionary.Add throws on a
                    // repeated key, so the same catalog cannot appear in two sub-tabs, whether in
                    // one store or across stores.
                    foreach (var item in storeFlyweight.SubTabList)
                    {
                        Static.Instance.CatalogTree.Add((int)item.CatalogCode.Flyweight.Index.Value, storeFlyweight);
                    }

                    //검증 코드 

                    var title_iter = storeFlyweight.TitleList.GetEnumerator();
                    while (title_iter.MoveNext())
                    {
                        var title_temp = title_iter.Current;
                        // Compares the register text exactly, so the checks match only the
                        // spellings "EventCoin" and "GoldApplePiece" as registered below.
                        if (title_temp.MoneyType.Text.Equals("EventCoin") && title_temp.MoneyItemCodeValue.Equals(string.Empty))
                        {
                            error_message = $"[ERROR] [Table / NStore / Store.csv] [When MoneyType is EventCoin, the value of the MoneyItemCode column must exist.] [Store Code : {storeFlyweight.Code.Value}]";
                            Swift.Infra.NSheet.Static.Error.ValidateFail(error_message);

                        }

                        if (title_temp.MoneyType.Text.Equals("GoldApplePiece") && title_temp.MoneyItemCodeValue.Equals(string.Empty))
                        {
                            error_message = $"[ERROR] [Table / NStore / Store.csv] [When MoneyType is GoldApplePiece, the value of the MoneyItemCode column must exist.] [Store Code : {storeFlyweight.Code.Value}]";
                            Swift.Infra.NSheet.Static.Error.ValidateFail(error_message);

                        }
                    }

                    // A main catalog and sub-tabs exclude each other. No main catalog and zero
                    // sub-tabs fails, and a main catalog with one or more sub-tabs also fails.
                    if (storeFlyweight.MainTabCatalogCode.Flyweight == null)
                    {
                        if (storeFlyweight.SubTabList.Count == 0)
                        {
                            error_message = $"[ERROR] [Table / NStore / Store.csv] [A subcatalog must exist when the main catalog does not exist.] [Store Code : {storeFlyweight.Code.Value}]";
                            Swift.Infra.NSheet.Static.Error.ValidateFail(error_message);
                        }
                    }
                    else
                    {
                        if (storeFlyweight.SubTabList.Count != 0)
                        {
                            error_message = $"[ERROR] [Table / NStore / Store.csv] [A subcatalog can not exist when the main catalog exists.] [Store Code : {storeFlyweight.Code.Value}]";
                            Swift.Infra.NSheet.Static.Error.ValidateFail(error_message);
                        }
                    }
                }

            }
        }

        public class Static : Facade<Flyweight>
        {
            /// <summary>
            /// Filled only in OnAfterValidate and keyed by catalog Index. It maps each sub-tab
            /// catalog to the store that lists it.
            /// </summary>
            public Dictionary<int, Flyweight> CatalogTree = new Dictionary<int, Flyweight>();

            /// <summary>
            /// Registers store types, then title cost types. Both registers are field initializers,
            /// so they exist before these calls run.
            /// </summary>
            public Static() : base(new Extend())
            {
                StoreTypeRegister.Regist("CristalStore");
                StoreTypeRegister.Regist("ProductListStore");

                TitleCostTypeRegister.Regist("Meso");
                TitleCostTypeRegister.Regist("Goldleaf");
                TitleCostTypeRegister.Regist("MulungCoin");
                TitleCostTypeRegister.Regist("EventCoin");
                TitleCostTypeRegister.Regist("Cristal");
                TitleCostTypeRegister.Regist("GoldApplePiece");
            }

            static Static instance = new Static();
            public static Static Instance
            {
                get
                {
                    return instance;
                }
            }

            public Register StoreTypeRegister = new Register();
            public Register TitleCostTypeRegister = new Register();
        }
    }
}
