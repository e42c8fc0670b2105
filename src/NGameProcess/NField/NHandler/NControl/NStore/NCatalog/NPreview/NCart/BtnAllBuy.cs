/*
 * Opens the store's item-select buy popup on release. All of the work is done in
 * ShowPopupItemSelectBuy.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NStore.NCatalog.NPreview.NCart
{
    class BtnAllBuy : NBase.NObject.IHandler
    {
        public BtnAllBuy()
        {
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
            NGameProcess.NField.NFunction.NStore.NPopup.Common.ShowPopupItemSelectBuy();
        }
    }
}
