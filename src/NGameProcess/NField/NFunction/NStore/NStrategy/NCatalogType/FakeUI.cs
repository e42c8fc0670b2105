using Flyweight = Logic.NTable.NFlyweight.NStore.Catalog.Flyweight;
using static NGameObject.NControl.NStore.Catalog;

namespace NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType
{
    /// <summary>
    /// A tab that opens another window in place of a catalog page; its fake UI type says which.
    /// </summary>
    public class FakeUI : IStrategy
    {
        public string Type { get { return "FakeUI"; } }

        public CatalogType GetCatalogType()
        {
            return CatalogType.FakeUI;
        }

        public bool ChangeCatalog()
        {
            return false;
        }

        public bool IsDraw(Flyweight catalogFlyweight)
        {
            return catalogFlyweight.FakeUIType.Value is NFakeUIType.IStrategy;
        }

        public void Draw(Flyweight catalogFlyweight)
        {
            (catalogFlyweight.FakeUIType.Value as NFakeUIType.IStrategy).Draw();
        }
    }
}
