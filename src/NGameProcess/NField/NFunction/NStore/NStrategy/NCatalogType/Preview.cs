/*
 * Catalog-type strategy for the preview page, drawn through Store.DrawCatalog. That draw lays out
 * product cards and also refreshes the cart and the preview character. ChangeCatalog returning
 * true lets ChangeSubTab record the sub tab index.
 */
using Flyweight = Logic.NTable.NFlyweight.NStore.Catalog.Flyweight;
using static NGameObject.NControl.NStore.Catalog;

namespace NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType
{
    /// <summary>
    /// A page of product cards beside the preview character and its cart.
    /// </summary>
    public class Preview : IStrategy
    {
        public string Type { get { return "Preview"; } }

        public CatalogType GetCatalogType()
        {
            return CatalogType.Preview;
        }

        public bool ChangeCatalog()
        {
            return true;
        }

        public bool IsDraw(Flyweight catalogFlyweight)
        {
            // Only crystal shop entries count here; a catalog holding products alone is not drawn
            // as a preview page.
            return 0 < catalogFlyweight.CatalogData.CristalList.Count;
        }

        public void Draw(Flyweight catalogFlyweight)
        {
            NGameProcess.NField.NFunction.NStore.Store.DrawCatalog(this, catalogFlyweight);
        }
    }
}
