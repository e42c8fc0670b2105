using NGameObject.NControl;
using Loader = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Store>;
using StoreFunction = NGameProcess.NField.NFunction.NStore.Store;
using StoreTable = Logic.NTable.NFlyweight.NStore.Store;
using NPopupHandler = NGameProcess.NField.NHandler.NControl.NStore.NPopup;

namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Store replies. They only show what the reply says: items and crystals reach the user by
    /// their own packets, and nothing here grants or checks a purchase.
    /// </summary>
    class GameStore : Logic.NEvent.IGameStore
    {
        public GameStore()
        { }

        /// <summary>
        /// Opens the store on the tab the server names, loading it first when it is not open.
        /// The menus ask with 1 for the crystal store and 2 for the product list store, the order
        /// of Store.StoreType.
        /// </summary>
        public void OnStoreOpen(int storeType, int storeIndex, int subTabIndex)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.Store)
            {
                field.Store.StoreType = (Store.StoreType)(storeType - 1);
                // While loading, the tab is kept for the load callback.
                field.Store.StoreIndex = storeIndex;
                field.Store.SubTabIndex = subTabIndex;
                if (null != field.Store.Control)
                    ShowTab(storeIndex, subTabIndex);
                return;
            }

            NGameProcess.NField.NFunction.NUI.Menu.Disable(true);
            field.Store = Loader.Load(LoadCompleteStore);
            field.Store.StoreType = (Store.StoreType)(storeType - 1);
            field.Store.StoreIndex = storeIndex;
            field.Store.SubTabIndex = subTabIndex;
        }

        private void LoadCompleteStore(NGameObject.NObject.NField.NControl.Store objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.Store);

            Store control = field.Store.Control;
            control.Enable(true);
            control.WaitingInputBlock.SetActive(false);
            control.CloseButton.Handler = new NGameProcess.NField.NHandler.NControl.NStore.NFrame.BtnClose();

            ShowTab(field.Store.StoreIndex, field.Store.SubTabIndex);

            NGameProcess.NField.NHandler.NControl.Common.SetFont(control);
        }

        /// <summary>
        /// A store index the table does not know opens the first main tab of the store type.
        /// Sub tab 0 is the main tab's own catalog; sub tabs from 1 on follow its SubTabList.
        /// </summary>
        private static void ShowTab(int storeIndex, int subTabIndex)
        {
            StoreTable.Flyweight storeFlyweight = StoreTable.Static.Instance.Container.SearchIndex(storeIndex);
            if (null == storeFlyweight)
            {
                StoreFunction.SwapStore();
                return;
            }

            StoreFunction.ChangeMainTab(storeIndex);

            int index = 0;
            foreach (StoreTable.Flyweight.SubTab subTab in storeFlyweight.SubTabList)
            {
                if (++index == subTabIndex)
                {
                    StoreFunction.ChangeSubTab(subTab.CatalogCode.Flyweight, subTabIndex);
                    break;
                }
            }
        }

        /// <summary>
        /// The product was bought: its buy popup closes.
        /// </summary>
        public void OnBuyItem(int itemIndex)
        {
            CloseBuyItemInfo();
        }

        /// <summary>
        /// Base.OnAck has already shown the server's error; the buy popup closes as well.
        /// </summary>
        public void OnBuyItemFail()
        {
            CloseBuyItemInfo();
        }

        /// <summary>
        /// Ends the wait the buy confirm started and shows the success or fail popup of the
        /// store; their confirm buttons close the buy popup and reset the cart.
        /// </summary>
        public void OnCrystalItemBuy(bool success, uint error = 0)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.Store || null == field.Store.Control)
                return;

            Store control = field.Store.Control;
            control.WaitingInputBlock.SetActive(false);

            NGameObject.NControl.NStore.NPopup.ItemSelectBuy popup = control.PopupItemSelectBuy;
            if (success)
            {
                popup.PopupItemBuySuccess.gameObject.SetActive(true);
                popup.PopupItemBuySuccess.BtnConfirm.Handler = new NPopupHandler.NItemBuySuccess.Confirm();
                StackBackButton.Push(popup.PopupItemBuySuccess.BtnConfirm);
                return;
            }

            popup.PopupItemBuyFail.gameObject.SetActive(true);
            popup.PopupItemBuyFail.BtnConfirm.Handler = new NPopupHandler.NItemBuyFail.Confirm();
            StackBackButton.Push(popup.PopupItemBuyFail.BtnConfirm);
            // The server's message for the error, under the key NotifyServerMessage uses.
            string messageKey = string.Format("0x{0}", error.ToString("X8"));
            popup.PopupItemBuyFail.TextDescription.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(messageKey), false);
        }

        private static void CloseBuyItemInfo()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.BuyItemInfo && null != field.BuyItemInfo.Control)
                field.BuyItemInfo.Control.Close();
        }
    }
}
