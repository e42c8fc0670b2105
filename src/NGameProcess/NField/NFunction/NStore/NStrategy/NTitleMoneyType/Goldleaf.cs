/*
 * Store money strategy for gold leaf: it reports the current user's bag balance and keeps the
 * add-money icon off.
 */
namespace NGameProcess.NField.NFunction.NStore.NStrategy.NTitleMoneyType
{
    public class Goldleaf : IStrategy, Swift.Infra.NFlyweight.IStrategy
	{
        public string Type { get { return "Goldleaf"; } }

		public StoreType GetStoreType()
		{
			return StoreType.Goldleaf;
		}

		public long GetMoney(Logic.NTable.NFlyweight.NStore.Store.Flyweight.Title titleMoney)
		{
			// The balance is read from the user's bag on each call, not stored in the strategy.
			Logic.NFeature.NProperty.Bag bag = Logic.Static.Entity.User.Bag;
			return bag.GoldLeaf;
		}

		public bool IsMoneyAddIconEnable()
        {
			return false;
        }

		public void MoneyAddIconEvent()
        {
			
        }
    }
}
