/*
 * Swaps the item shop's list for a tutorial shop list found by the code given in the arguments,
 * then refreshes the tab. The replaced list is saved in a new shop Context so that ClearTempShop
 * can restore it.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop
{
    using NGameObject.NControl;
    using NGameObject.NObject;
    using NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop;
    using NGameProcess.NField.NFunction.NTransactionSet.NItemShop;
    using Logic.NTable.NFlyweight.NShop;

    /// <summary>
    /// 임시상점을 여는 전략
    /// </summary>
    public class OpenTempShop : IStrategy
    {
        /// <summary>
        /// 전략객체의 타입문자열을 구합니다.
        /// </summary>
        public string Type { get { return "Shop_OpenTempShop"; } }

        /// <summary>
        /// 전략을 실행합니다.
        /// </summary>
        public void Execute(string args)
        {
            Field field = Static.Instance.Field;
            // Without a loaded shop control, nothing is swapped.
            if(null == field.Shop || null == field.Shop.Control) { return; }

            ShopList.Flyweight findShop = ShopList.Static.Instance.Container.SearchCode(args);
            // An unknown code leaves the shop and the tutorial context unchanged.
            if(null == findShop) { return; }

            NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop.NContext.Context context = new NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NShop.NContext.Context();
            // The original list must be captured before it is overwritten two lines below, or
            // ClearTempShop would have nothing to restore.
            context.OriginalFlyweight = field.Shop.ItemShop.ShopListFlyweight;
            field.SystemTutorial.ActiveSubject.Context = context;
            field.Shop.ItemShop.ShopListFlyweight = findShop;
            // ReflashTab redraws the current tab so that it shows the items of the swapped list.
            ItemShop.ReflashTab();
        }
    }
}
