namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop
{
    using Logic.NTable.NFlyweight.NItem;
    using NGameObject.NControl;
    using NGameObject.NControl.NTransactionSet;
    using NGameObject.NObject;

    /// <summary>
    /// 상점의 아이템 구매 팝업을 닫는 전략
    /// </summary>
    public class CloseBuyPopup : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "Shop_CloseBuyPopup"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            Field field = Static.Instance.Field;
            NGameObject.NObject.NField.SystemTutorial systemTutorial = field.SystemTutorial;
            if(null == field.Shop || null == field.Shop.Control) { return; }

            if(null != field.BuyItemInfo && null != field.BuyItemInfo.Control)
            {
                // 아이템 구매 팝업을 닫습니다.
                field.BuyItemInfo.Control.Close();
            }

            // 판매 페이지로 갱신합니다.
            field.Shop.Control.ItemShop.SetTab(ItemShop.ETab.Sell);

            // 판매항목창에 아이템이 없는 경우 가짜 아이템을 삽입합니다.
            if(0 < field.Shop.Control.ItemShop.PageSell.SellItemList.Count) { return; }

            // Args is the item code. If the code is unknown, the sell page stays empty.
            Item.BinaryFlyweight findItem = Item.Static.Instance.BinaryContainer.SearchCode(args);
            if(null == findItem) { return; }

            var item = new global::Logic.NFeature.Item(findItem.Index);
            field.Shop.Control.ItemShop.PageSell.AddSlotItem(0, 0, item, 1);

            // 가짜 아이템을 판매리스트에 추가합니다.
            field.Shop.Control.ItemShop.PageSell.SellItemList.ResetPosition();
            // The list is repositioned and sorted before the item is inserted at the top of the
            // selection, so the fake item ends up first.
            field.Shop.Control.ItemShop.PageSell.SellItemList.Sort();
            field.Shop.Control.ItemShop.PageSell.SelectList.Insert(0, item, 1);
        }
    }
}
