/*
 * Switches the store to a sub tab by passing the catalog flyweight and the sub tab index, both
 * given at construction, to ChangeSubTab. The call takes the flyweight first and the index second.
 */
using NBase.NObject;
using Flyweight = Logic.NTable.NFlyweight.NStore.Catalog.Flyweight;

namespace NGameProcess.NField.NHandler.NControl.NStore.NFrame
{
    class BtnSubTab : NBase.NObject.IHandler
    {
        private int subTabIndex;
        private Flyweight catalogFlyweight;

        public BtnSubTab(int subTabIndex, Flyweight catalogFlyweight)
        {
            this.subTabIndex = subTabIndex;
            this.catalogFlyweight = catalogFlyweight;
        }

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            NGameProcess.NField.NFunction.NStore.Store.ChangeSubTab(this.catalogFlyweight, this.subTabIndex);
        }
    }
}
