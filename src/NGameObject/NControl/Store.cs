using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    /// <summary>
    /// Store: its catalogs (banner, products, preview, map move) and its buy popups. While a buy
    /// waits for the server, WaitingInputBlock stops input.
    /// </summary>
    public class Store : IControl
    {
        public enum StoreType
        {
            CristalStore,
            ProductListStore,
        }

        public NStore.Catalog Catalog;
        public NStore.NPopup.ItemSelectBuy PopupItemSelectBuy;
        public GameObject WaitingInputBlock;
        public CUIButton CloseButton;

        public override void SetBackButton()
        {
            StackBackButton.Push(CloseButton);
        }
    }
}
