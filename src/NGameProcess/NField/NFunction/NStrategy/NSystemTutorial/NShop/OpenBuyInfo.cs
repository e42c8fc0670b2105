/*
 * Opens the item info for the first row of the shop's buy page during the tutorial by invoking
 * that row's info button handler. It does nothing unless the buy page is visible and has at least
 * one row.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop
{
    using NGameObject.NControl;
    using NGameObject.NControl.NTransactionSet.NItemShop;
    using NGameObject.NObject;

    /// <summary>
    /// 상점의 아이템 구매 정보를 여는 전략
    /// </summary>
    public class OpenBuyInfo : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "Shop_OpenBuyInfo"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            Field field = Static.Instance.Field;
            NGameObject.NObject.NField.SystemTutorial systemTutorial = field.SystemTutorial;
            if(null == field.Shop || null == field.Shop.Control || null == field.Shop.Control.ItemShop) { return; }
            // Both conditions must hold: the buy page is active in the hierarchy and its list has
            // at least one row.
            if(false == field.Shop.Control.ItemShop.PageBuy.gameObject.activeInHierarchy) { return; }
            if(0 == field.Shop.Control.ItemShop.PageBuy.BuyItemList.ListItem.Count) { return; }

            // Only the first row is used.
            UIBase.NComponent.NList.ListItem listItem = field.Shop.Control.ItemShop.PageBuy.BuyItemList.ListItem[0];
            // The as-cast gives null for a row that is not a shop Item, and in that case nothing
            // is pressed.
            global::NGameObject.NControl.NTransactionSet.NItemShop.Item item = listItem.Item as global::NGameObject.NControl.NTransactionSet.NItemShop.Item;
            if(null == item) { return; }

            if(null == item.BtnItemInfo.Handler) { return; }

            item.BtnItemInfo.Handler.OnUp();
        }
    }
}
