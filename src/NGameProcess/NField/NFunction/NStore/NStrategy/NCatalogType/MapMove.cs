/*
 * Catalog-type strategy for the map-move page, drawn through Store.DrawCatalog. It is drawable
 * only when the catalog's MapMove reference resolves to a flyweight, and ChangeCatalog returning
 * true lets ChangeSubTab record the sub tab index.
 */
using Flyweight = Logic.NTable.NFlyweight.NStore.Catalog.Flyweight;
using static NGameObject.NControl.NStore.Catalog;

namespace NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType
{
    /// <summary>
    /// A page that offers to move to the map of a shop.
    /// </summary>
    public class MapMove : IStrategy
    {
        public string Type { get { return "MapMove"; } }

        public CatalogType GetCatalogType()
        {
            return CatalogType.MapMove;
        }

        public bool ChangeCatalog()
        {
            return true;
        }

        public bool IsDraw(Flyweight catalogFlyweight)
        {
            // An unresolved MapMove reference makes ChangeSubTab leave both the tab and the page
            // unchanged.
            return null != catalogFlyweight.MapMove.Flyweight;
        }

        public void Draw(Flyweight catalogFlyweight)
        {
            NGameProcess.NField.NFunction.NStore.Store.DrawCatalog(this, catalogFlyweight);
        }
    }
}
