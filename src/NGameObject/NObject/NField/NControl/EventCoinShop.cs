namespace NGameObject.NObject.NField.NControl
{
    using NGameObject.NControl;
    using NGameObject.NControl.NTransactionSet;
    using static Logic.NTable.NFlyweight.NShop.ShopList;

    public class EventCoinShop : AObjectControl
    {
        public Flyweight shopListFly = null;

        /// <summary>
        /// Casts to the shared Shop control type; ItemShop throws NullReferenceException when this
        /// cast yields null.
        /// </summary>
        public NGameObject.NControl.Shop Control { get { return GetControl() as NGameObject.NControl.Shop; } }
        public ItemShop ItemShop { get { return Control.ItemShop; } }
    }
}
