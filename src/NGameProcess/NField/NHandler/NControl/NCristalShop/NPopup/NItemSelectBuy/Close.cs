/*
 * Closes the select-and-buy popup on release by calling its Init and then deactivating its
 * GameObject; the down, long-down and hover events do nothing.
 */
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NCristalShop.NPopup.NItemSelectBuy
{
    public class Close : IHandler
    {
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
            NGameObject.NControl.CristalShop cristalShop = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
            cristalShop.PopupItemSelectBuy.Init();
            cristalShop.PopupItemSelectBuy.gameObject.SetActive(false);
        }
    }
}
