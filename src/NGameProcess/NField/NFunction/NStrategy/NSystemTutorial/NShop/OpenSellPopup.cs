namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop
{
    using NGameObject.NObject;

    /// <summary>
    /// 상점의 아이템 판매 팝업을 여는 전략
    /// </summary>
    public class OpenSellPopup : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "Shop_OpenSellPopup"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            Field field = Static.Instance.Field;
            if(null == field.Shop || null == field.Shop.Control) { return; }
            if(false == field.Shop.Control.ItemShop.PageSell.Btn_Sell.gameObject.activeInHierarchy) { return; }
            if(null == field.Shop.Control.ItemShop.PageSell.Btn_Sell.Handler) { return; }

            field.Shop.Control.ItemShop.PageSell.Btn_Sell.Handler.OnUp();
        }
    }
}
