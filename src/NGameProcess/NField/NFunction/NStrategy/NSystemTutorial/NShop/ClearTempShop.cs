/*
 * Returns the shop to normal after the tutorial's temporary shop. It closes the buy and sell item
 * popups when they are loaded and unloads the item info popup. If OpenTempShop saved the original
 * shop list in the tutorial Context, that list is put back, and then the shop switches to the
 * Buy_0 tab.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop
{
    using NGameObject.NControl;
    using NGameObject.NControl.NTransactionSet.NItemShop;
    using NGameObject.NObject;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop.NContext;
    using NGameProcess.NField.NFunction.NTransactionSet.NItemShop;

    /// <summary>
    /// 상점을 초기화합니다.
    /// </summary>
    public class ClearTempShop : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "Shop_ClearTempShop"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            Field field = Static.Instance.Field;
            // Without a loaded shop control, no popup is closed and nothing is restored.
            if(null == field.Shop || null == field.Shop.Control) { return; }

            if(null != field.BuyItemInfo && null != field.BuyItemInfo.Control)
            {
                // 아이템 구매 팝업을 닫습니다.
                field.BuyItemInfo.Control.Close();
            }

            if(null != field.SellItemInfo && null != field.SellItemInfo.Control)
            {
                // 아이템 판매 팝업을 닫습니다.
                field.SellItemInfo.Control.Close();
            }

            if(null != field.ItemInfoPopup && null != field.ItemInfoPopup.Control)
            {
                // The focus item is cleared before unloading, and the field is set to null
                // afterwards, so later checks on field.ItemInfoPopup see no popup.
                field.ItemInfoPopup.FocusItem = null;
                Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
                field.ItemInfoPopup = null;
            }

            Context context = field.SystemTutorial.ActiveSubject.Context as Context;
            // The shop list is restored only when the active context is the shop context holding a
            // saved list. Otherwise the current list is kept.
            if(null != context && null != context.OriginalFlyweight)
            {
                field.Shop.Control.ItemShop.ShopListFlyweight = context.OriginalFlyweight;
            }

            // The tab switch runs whether or not a list was restored.
            ItemShop.ChangeTab(NGameObject.NControl.NTransactionSet.ItemShop.ETab.Buy_0);
        }
    }
}
