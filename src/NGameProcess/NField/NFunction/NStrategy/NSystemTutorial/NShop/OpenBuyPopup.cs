/*
 * Presses the shop buy button inside whichever item info popup set is showing, for the tutorial.
 * It checks the equip, cash equip, etc and consumable sets in that order, and the first active set
 * decides which handler is used. It then raises the player's money to 999999 only for the duration
 * of the handler call, so that the purchase popup can open whatever the real balance is.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop
{
    using NBase.NObject;
    using NGameObject.NControl;
    using NGameObject.NObject;

    /// <summary>
    /// 상점의 아이템 구매 팝업을 여는 전략
    /// </summary>
    public class OpenBuyPopup : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "Shop_OpenBuyPopup"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            Field field = global::NGameObject.NObject.Static.Instance.Field;
            if(null == field.ItemInfoPopup || null == field.ItemInfoPopup.Control) { return; }

            IHandler handler = null;
            // The checks stop at the first active set. If that set's buy button is hidden or has
            // no handler, the method returns without trying the later sets.
            if(true == field.ItemInfoPopup.Control.EquipInfoPopupSet.gameObject.activeInHierarchy)
            {
                if(false == field.ItemInfoPopup.Control.EquipInfoPopupSet.ItemShopBuyButton.gameObject.activeInHierarchy) { return; }
                if(null == field.ItemInfoPopup.Control.EquipInfoPopupSet.ItemShopBuyButton.Handler) { return; }

                handler = field.ItemInfoPopup.Control.EquipInfoPopupSet.ItemShopBuyButton.Handler;
            }
            else if(true == field.ItemInfoPopup.Control.CashEquipInfoPopupSet.gameObject.activeInHierarchy)
            {
                if(false == field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ItemShopBuyButton.gameObject.activeInHierarchy) { return; }
                if(null == field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ItemShopBuyButton.Handler) { return; }

                handler = field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ItemShopBuyButton.Handler;
            }
            else if(true == field.ItemInfoPopup.Control.EtcInfoPopup.gameObject.activeInHierarchy)
            {
                if(false == field.ItemInfoPopup.Control.EtcInfoPopup.ItemShopBuyButton.gameObject.activeInHierarchy) { return; }
                if(null == field.ItemInfoPopup.Control.EtcInfoPopup.ItemShopBuyButton.Handler) { return; }

                handler = field.ItemInfoPopup.Control.EtcInfoPopup.ItemShopBuyButton.Handler;
            }
            else if(true == field.ItemInfoPopup.Control.ConsumableInfoPopup.gameObject.activeInHierarchy)
            {
                if(false == field.ItemInfoPopup.Control.ConsumableInfoPopup.ItemShopBuyButton.gameObject.activeInHierarchy) { return; }
                if(null == field.ItemInfoPopup.Control.ConsumableInfoPopup.ItemShopBuyButton.Handler) { return; }

                handler = field.ItemInfoPopup.Control.ConsumableInfoPopup.ItemShopBuyButton.Handler;
            }

            // The handler is still null when none of the four sets is active.
            if(null == handler) { return; }

            // The real balance is saved first so that it can be written back once OnUp returns.
            // For example, a balance of 120 becomes 999999 during the call and 120 again
            // afterwards.
            long money = Logic.Static.Entity.User.Bag.Money;
            Logic.Static.Entity.User.Bag.Money = 999999L;
            handler.OnUp();
            Logic.Static.Entity.User.Bag.Money = money;
        }
    }
}
