/*
 * Catalog-type strategy for the banner front page, drawn through Store.DrawCatalog. It is drawable
 * only when the catalog has banners, and its ChangeCatalog returning true makes ChangeSubTab
 * record the sub tab index.
 */
using Flyweight = Logic.NTable.NFlyweight.NStore.Catalog.Flyweight;
using static NGameObject.NControl.NStore.Catalog;

namespace NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType
{
    /// <summary>
    /// The store's front page of banners.
    /// </summary>
    public class MainBanner : IStrategy
    {
        public string Type { get { return "MainBanner"; } }

        public CatalogType GetCatalogType()
        {
            return CatalogType.MainBanner;
        }

        public bool ChangeCatalog()
        {
            return true;
        }

        public bool IsDraw(Flyweight catalogFlyweight)
        {
            // A catalog with an empty banner array is skipped by ChangeSubTab and never opened.
            return 0 < catalogFlyweight.Banner.Value.Length;
        }

        public void Draw(Flyweight catalogFlyweight)
        {
            NGameProcess.NField.NFunction.NStore.Store.DrawCatalog(this, catalogFlyweight);
        }
    }
}
