using UIBase.NComponent;
using UnityEngine;
using ClientLogic.Table.NFlyweight.NLanguage;
using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;

namespace NGameObject.NControl
{
    /// <summary>
    /// Purchase confirmation for one shop or store product: its icon, name and price, a buy button
    /// that sends the purchase and a cancel button. Event-coin prices hide the gold icon.
    /// </summary>
    public class BuyItemInfo : IControl
    {
        public CUIText ItemName;
        public CUIText Price;
        public CUIItemIcon ItemIcon;
        public GameObject PriceIcon;
        public CUIButton Btn_Buy;
        public CUIButton Btn_BuyCancel;

        /// <summary>
        /// Set while the purchase effect plays; the buttons ignore taps meanwhile.
        /// </summary>
        public bool EffectStart;

        public override void SetBackButton()
        {
            StackBackButton.Push(Btn_BuyCancel);
        }

        /// <summary>
        /// A product of the item shop, bought with gold.
        /// </summary>
        public void Open(Logic.NTable.NFlyweight.NShop.ShopList.Flyweight shopListFlyweight, BinaryFlyweight flyweight, int price, int shopIndex, ushort index, ulong itemNo, int stackCount)
        {
            Show(flyweight, price, true);
            Btn_Buy.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NBuyItemInfo.Buy(shopIndex, index, flyweight.Index);
        }

        /// <summary>
        /// A product of an event-coin shop; the price is a coin count.
        /// </summary>
        public void OpenByEventCoin(Logic.NTable.NFlyweight.NShop.ShopList.Flyweight shopListFlyweight, BinaryFlyweight flyweight, int price, int shopIndex, ushort index, ulong itemNo, int stackCount)
        {
            Show(flyweight, price, false);
            Btn_Buy.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NBuyItemInfo.Buy(shopIndex, index, flyweight.Index);
        }

        /// <summary>
        /// A product of the store's product list, bought with gold.
        /// </summary>
        public void Open(Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight, long cost)
        {
            Show(productListFlyweight.ItemCode, cost, true);
            Btn_Buy.Handler = new NGameProcess.NField.NHandler.NControl.NStore.NPopup.NBuyItemInfo.Buy(productListFlyweight.Index.Value, productListFlyweight.ItemCode.Index);
            Btn_BuyCancel.Handler = new NGameProcess.NField.NHandler.NControl.NStore.NPopup.NBuyItemInfo.Cancel(productListFlyweight, (int)cost);
        }

        /// <summary>
        /// A product of the store's product list, bought with event coins.
        /// </summary>
        public void OpenByEventCoin(Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight, int cost)
        {
            Show(productListFlyweight.ItemCode, cost, false);
            Btn_Buy.Handler = new NGameProcess.NField.NHandler.NControl.NStore.NPopup.NBuyItemInfo.Buy(productListFlyweight.Index.Value, productListFlyweight.ItemCode.Index);
            Btn_BuyCancel.Handler = new NGameProcess.NField.NHandler.NControl.NStore.NPopup.NBuyItemInfo.Cancel(productListFlyweight, cost);
        }

        public void Close()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BuyItemInfo>.Unload(field.BuyItemInfo);
            field.BuyItemInfo = null;
        }

        private void Show(BinaryFlyweight flyweight, long price, bool gold)
        {
            Enable(true);
            EffectStart = false;

            var itemBinary = flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
            ItemName.SetText(Language.Static.Instance.GetMessage(itemBinary.Language));
            ItemIcon.SetSprite(itemBinary.IconName);
            Price.SetText(price);
            PriceIcon.SetActive(gold);
        }
    }
}
