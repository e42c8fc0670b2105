using Loader = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.CristalShop>;
using CristalShop = NGameProcess.NField.NFunction.NCristalShop.CristalShop;
using NCristalShopHandler = NGameProcess.NField.NHandler.NControl.NCristalShop;

namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Crystal shop replies. They only show what the reply says: bought items reach the user by
    /// their own packets, and nothing here grants or checks a purchase.
    /// </summary>
    class GameCristalShop : Logic.NEvent.IGameCristalShop
    {
        public GameCristalShop()
        { }

        public void OnCristalShopOpen()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null != field.CristalShop)
            {
                if (null != field.CristalShop.Control)
                    CristalShop.Open();
                return;
            }

            NGameProcess.NField.NFunction.NUI.Menu.Disable(true);
            field.CristalShop = Loader.Load(LoadCompleteCristalShop);
        }

        /// <summary>
        /// The shop opens on its initial tabs, then turns to the tab asked for.
        /// </summary>
        public void OnCristalShopSelectOpen(int mainTab, int subTab)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.CristalShop)
            {
                NGameProcess.NField.NFunction.NUI.Menu.Disable(true);
                field.CristalShop = Loader.Load(LoadCompleteCristalShop);
            }
            field.CristalShop.select = new NGameObject.NObject.NField.NControl.CristalShop.Select();
            field.CristalShop.select.MainTab = mainTab;
            field.CristalShop.select.SubTab = subTab;

            if (null != field.CristalShop.Control)
                SelectTab(field.CristalShop);
        }

        /// <summary>
        /// Ends the wait the buy request started. On success the buy popup closes and the list and
        /// cart are drawn again; on failure Base.OnAck has already shown the server's error and
        /// the fail popup tells it too.
        /// </summary>
        public void OnCristalItemBuy(bool success, uint error = 0)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field.CristalShop || null == field.CristalShop.Control)
                return;

            NGameObject.NControl.CristalShop control = field.CristalShop.Control;
            control.WaitingInputBlock.SetActive(false);

            if (success)
            {
                control.PopupItemSelectBuy.Init();
                control.PopupItemSelectBuy.gameObject.SetActive(false);
                CristalShop.DisplayReflash();
                CristalShop.CartReflash();
                return;
            }

            string messageKey = string.Format("0x{0}", error.ToString("X8"));
            control.PopupItemSelectBuy.PopupItemBuyFail.gameObject.SetActive(true);
            control.PopupItemSelectBuy.PopupItemBuyFail.TextDescription.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(messageKey));
        }

        /// <summary>
        /// Binds the close button and the tabs, then opens the shop, on the tab asked for when
        /// OnCristalShopSelectOpen came while loading.
        /// </summary>
        private void LoadCompleteCristalShop(NGameObject.NObject.NField.NControl.CristalShop objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert(objectControl == field.CristalShop);

            NGameObject.NControl.CristalShop control = field.CristalShop.Control;
            control.BtnClose.Handler = new NCristalShopHandler.Close();
            control.Display.Tab.Link(new NCristalShopHandler.ChangeTab());
            for (int mainTabType = 0; mainTabType < control.Display.MainTabList.Count; ++mainTabType)
                control.Display.MainTabList[mainTabType].SubTab.Link(new NCristalShopHandler.ChangeSubTab(mainTabType));

            CristalShop.Open();
            if (null != field.CristalShop.select)
                SelectTab(field.CristalShop);

            NGameProcess.NField.NHandler.NControl.Common.SetFont(control);
        }

        private static void SelectTab(NGameObject.NObject.NField.NControl.CristalShop objectControl)
        {
            CristalShop.ChangeTab(objectControl.select.MainTab, objectControl.select.SubTab);
            objectControl.select = null;
        }
    }
}
