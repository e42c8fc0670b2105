/*
 * Catalog rows describe store pages, and validation checks that each page sets exactly one of
 * Banner, FakeUIType, MapMove, ProductList or Cristal. After validation, ProductList rows carry
 * their products copied from the ProductList table's GroupTree, and Cristal rows are indexed by
 * group in Static.CristalTree. Crystal shop entries are filled separately by Static.CristalLink
 * from the dynamic crystal shop data. The two strategy columns get registers that the Static
 * constructor fills.
 */
using System.Collections.Generic;

namespace Logic.NTable.NFlyweight.NStore
{
    public class Catalog
    {
        [Swift.Infra.NFlyweight.Flyweight("Catalog")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public readonly Swift.Infra.NFlyweight.Code Code;
            public readonly Swift.Infra.NFlyweight.Index Index;
            public readonly Swift.Infra.NFlyweight.StrategyRef CatalogType;
            public readonly Swift.Infra.NFlyweight.Text CostIcon;
            public readonly Swift.Infra.NFlyweight.Text Banner;
            public readonly Swift.Infra.NFlyweight.StrategyRef FakeUIType;
            public readonly Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NStore.MapMove.Flyweight> MapMove;
            public readonly Swift.Infra.NFlyweight.Text ProductList;
            public readonly Swift.Infra.NFlyweight.Text Cristal;
            public readonly Swift.Infra.NFlyweight.Bool EventTimeCheck;
            /// <summary>
            /// Derived lists for the row, cleared and refilled by validation and CristalLink rather
            /// than read from the sheet.
            /// </summary>
            public Data CatalogData = new Data();

            public class Data
            {
                public List<ProductList.Flyweight> ProductList = new List<ProductList.Flyweight>();
                public List<Logic.NTable.NDynamic.CristalShop> CristalList = new List<Logic.NTable.NDynamic.CristalShop>();
            }

            public Flyweight()
            {
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
                // Both strategy columns take their register from Static.Instance, so Static must
                // exist before any row is built; the names registered in its constructor are the
                // ones these columns are given.
                CatalogType = new Swift.Infra.NFlyweight.StrategyRef("CatalogType", this, Static.Instance.CatalogTypeRegister);
                CostIcon = new Swift.Infra.NFlyweight.Text("CostIcon", this);
                Banner = new Swift.Infra.NFlyweight.Text("Banner", this);
                FakeUIType = new Swift.Infra.NFlyweight.StrategyRef("FakeUIType", this, Static.Instance.FakeUITypeRegister);
                MapMove = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NStore.MapMove.Flyweight>("MapMove", this);
                ProductList = new Swift.Infra.NFlyweight.Text("ProductList", this);
                Cristal = new Swift.Infra.NFlyweight.Text("Cristal", this);
                EventTimeCheck = new Swift.Infra.NFlyweight.Bool("EventTimeCheck", this);

                // Every function column but CatalogType gets a default or is made nullable, so a
                // row can leave the ones it does not use empty.
                CostIcon.SetDefault(string.Empty);
                Banner.SetDefault(string.Empty);
                FakeUIType.SetDefault(string.Empty);
                MapMove.SetNullable();
                ProductList.SetDefault(string.Empty);
                Cristal.SetDefault(string.Empty);
                EventTimeCheck.SetDefault(false);
            }
        }

        private class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }

            #region implemented abstract members of IExtend

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
                // The tree is emptied first so groups from a previous pass do not linger, and each
                // row's lists are likewise cleared before being refilled.
                Static.Instance.CristalTree.Clear();
                var iter = Static.Instance.Container.GetEnumerator();
                while (iter.MoveNext())
                {
                    Flyweight Select = iter.Current as Flyweight;
                    Select.CatalogData.CristalList.Clear();
                    Select.CatalogData.ProductList.Clear();

                    // TypeCheck records that some function column is set and TypeFail that a
                    // second one was found: with Banner and ProductList both set, TypeCheck turns
                    // true at Banner, TypeFail turns true at ProductList, and the row is reported.
                    bool TypeCheck = false;
                     bool TypeFail = false;

                    if (!Select.Banner.Value.Equals(string.Empty))
                    {
                        if (TypeCheck)
                        {
                            TypeFail = true;
                        }
                        TypeCheck = true;
                    }

                    // FakeUIType alone is tested for null before the empty test.
                    if (Select.FakeUIType.Value != null && !Select.FakeUIType.Value.Equals(string.Empty))
                    {
                        if (TypeCheck)
                        {
                            TypeFail = true;
                        }
                        TypeCheck = true;
                    }

                    // MapMove counts as set when its reference yields a MapMove row.
                    if (Select.MapMove.Flyweight != null)
                    {
                        if (TypeCheck)
                        {
                            TypeFail = true;
                        }
                        TypeCheck = true;
                    }

                    if (!Select.ProductList.Value.Equals(string.Empty))
                    {
                        if (TypeCheck)
                        {
                            TypeFail = true;
                        }
                        TypeCheck = true;

                        // The group's products are added one by one to the row's own list, so
                        // later changes to GroupTree's lists do not alter it.
                        List<ProductList.Flyweight> ProductGroup = null;
                        if (!NTable.NFlyweight.NStore.ProductList.Static.Instance.GroupTree.TryGetValue(Select.ProductList.Value, out ProductGroup))
                        {
                            // When the group is missing, the error is reported and continue skips
                            // the Cristal and single-function checks for this row.
                            string ErrorMessage =
                            string.Format("[NOT SUB TAB] [Not Exist Product Item] [Table / NStore / catalog.csv] [The requested Group value is not in the ProductList.csv (ProductList).] [Group : {0}]", Select.ProductList.Value);
                            Swift.Infra.NSheet.Static.Error.ValidateFail(ErrorMessage);
                            continue;
                        }

                        foreach (var Product in ProductGroup)
                        {
                            Select.CatalogData.ProductList.Add(Product);
                        }

                    }

                    if (!Select.Cristal.Value.Equals(string.Empty))
                    {
                        if (TypeCheck)
                        {
                            TypeFail = true;
                        }
                        TypeCheck = true;

                        // A later page using the same Cristal group replaces the earlier one, and
                        // the tree is rebuilt on each validation pass.
                        Static.Instance.CristalTree[Select.Cristal.Value] = Select;
                    }

                    // Fires when no function column is set or more than one is; the lists filled
                    // above are then cleared, so a rejected row exposes no products.
                    if ((!TypeCheck) || (TypeFail))
                    {
                        string ErrorMessage =
                            string.Format("[ERROR] [Duplication Function] [Table / NStore / catalog.csv] [A CatalogTable can not have multiple functions. Also,Only one of the Banner, FakeUIType, MapMove, ProductList, or Cristal columns needs to be set.] [Group : {0}]", Select.ProductList.Value);
                        Swift.Infra.NSheet.Static.Error.ValidateFail(ErrorMessage);
                        Select.CatalogData.CristalList.Clear();
                        Select.CatalogData.ProductList.Clear();
                    }
                    
                }

            }
            #endregion
        }

        public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            private static readonly Static instance = new Static();
            public static Static Instance { get { return instance; } }
            /// <summary>
            /// Field initializers run before this body, so both registers already exist when names
            /// are added.
            /// </summary>
            public Static() : base(new Extend())
            {
                CatalogTypeRegister.Regist("FakeUI");
                CatalogTypeRegister.Regist("MapMove");
                CatalogTypeRegister.Regist("MainBanner");
                CatalogTypeRegister.Regist("Product");
                CatalogTypeRegister.Regist("Preview");

                FakeUITypeRegister.Regist("CristalPuchase");
                FakeUITypeRegister.Regist("EquipGacha");
            }

            /// <summary>
            /// Maps a Cristal group name to the catalog row that uses it; rebuilt by
            /// OnAfterValidate.
            /// </summary>
            public Dictionary<string, Flyweight> CristalTree = new Dictionary<string, Flyweight>();
            public Swift.Infra.NFlyweight.Register CatalogTypeRegister = new Swift.Infra.NFlyweight.Register();
            public Swift.Infra.NFlyweight.Register FakeUITypeRegister = new Swift.Infra.NFlyweight.Register();

           

            /// <summary>
            /// Fills each Cristal row's CristalList from the dynamic crystal shop GroupTree,
            /// skipping rows without a Cristal value. It must run after validation, because
            /// OnAfterValidate clears CristalList and would empty what this method adds.
            /// </summary>
            public void CristalLink()
            {
                var iter = Container.GetEnumerator();
                while (iter.MoveNext())
                {


                    Flyweight Select = iter.Current as Flyweight;

                    if (Select.Cristal.Value.Equals(string.Empty))
                        continue;

                    // ProductList is cleared too, so a Cristal row carries crystal entries only.
                    Select.CatalogData.CristalList.Clear();
                    Select.CatalogData.ProductList.Clear();

                    List<Logic.NTable.NDynamic.CristalShop> CristalList = null;
                    // A group absent from the crystal shop is reported and the row keeps an empty
                    // list.
                    if (!NTable.NDynamic.Static.Instance.CristalShopContainer.GroupTree.TryGetValue(Select.Cristal.Value, out CristalList))
                    {
                        string ErrorMessage =
                            string.Format("[NOT SUB TAB] [Not Exist Product Item] [Table / NStore / catalog.csv] [The requested Group value is not in the crystal shop.] [Group : {0}]", Select.Cristal.Value);
                        Swift.Infra.NSheet.Static.Error.ValidateFail(ErrorMessage);
                        continue;
                    }

                    foreach (var Product in CristalList)
                    {
                        Select.CatalogData.CristalList.Add(Product);
                    }
                }
            }
        }
    }
}
