namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop
{
    using NGameObject.NObject;

    /// <summary>
    /// 상점의 아이템 판매 팝업을 닫는 전략
    /// </summary>
    public class CloseSellPopup : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "Shop_CloseSellPopup"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            Field field = Static.Instance.Field;
            if(null == field.SellItemInfo || null == field.SellItemInfo.Control) { return; }
            // The cancel button is pressed only while it is visible and has a handler, the same as
            // a player tap.
            if(false == field.SellItemInfo.Control.Btn_Cancel.gameObject.activeInHierarchy) { return; }
            if(null == field.SellItemInfo.Control.Btn_Cancel.Handler) { return; }

            field.SellItemInfo.Control.Btn_Cancel.Handler.OnUp();
        }
    }
}
