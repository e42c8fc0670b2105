/*
 * Switches the store to the main tab whose index was given at construction. The index is passed on
 * without checks, so ChangeMainTab decides what happens with an invalid one.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NStore.NFrame
{
    class BtnMainTab : NBase.NObject.IHandler
    {
        private int mainTabIndex;
        public BtnMainTab(int mainTabIndex)
        {
            this.mainTabIndex = mainTabIndex;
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
            NGameProcess.NField.NFunction.NStore.Store.ChangeMainTab(this.mainTabIndex);
        }
    }
}
