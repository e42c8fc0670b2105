/*
 * Catalog-type strategy for the product card page, drawn through Store.DrawCatalog. It is drawable
 * when the catalog lists any crystal shop entries or products, and ChangeCatalog returning true
 * lets ChangeSubTab record the sub tab index.
 */
using Flyweight = Logic.NTable.NFlyweight.NStore.Catalog.Flyweight;
using static NGameObject.NControl.NStore.Catalog;

namespace NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType
{
    /// <summary>
    /// A page of product cards.
    /// </summary>
    public class Product : IStrategy
    {
        public string Type { get { return "Product"; } }

        public CatalogType GetCatalogType()
        {
            return CatalogType.Product;
        }

        public bool ChangeCatalog()
        {
            return true;
        }

        public bool IsDraw(Flyweight catalogFlyweight)
        {
            // Either list alone is enough, since AddCards lays out crystal entries and products in
            // one sequence.
            return 0 < catalogFlyweight.CatalogData.ProductList.Count || 0 < catalogFlyweight.CatalogData.CristalList.Count;
        }

        public void Draw(Flyweight catalogFlyweight)
        {
            NGameProcess.NField.NFunction.NStore.Store.DrawCatalog(this, catalogFlyweight);
        }
    }
}
