/*
 * Contract for catalog-type store strategies: each reports its CatalogType, can change catalog
 * with a success flag, and decides whether to draw a catalog flyweight and draws it.
 */
using Flyweight = Logic.NTable.NFlyweight.NStore.Catalog.Flyweight;
using static NGameObject.NControl.NStore.Catalog;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NField.NFunction.NStore.NStrategy.NCatalogType
{
    internal interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        CatalogType GetCatalogType();

        bool ChangeCatalog();

        bool IsDraw(Flyweight catalogFlyweight);
        void Draw(Flyweight catalogFlyweight);
    }
}
