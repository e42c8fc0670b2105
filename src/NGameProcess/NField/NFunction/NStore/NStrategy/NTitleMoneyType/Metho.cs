/*
 * Store money strategy for Meso, read as the plain money field of the current user's bag; the
 * add-money icon stays off.
 */
namespace NGameProcess.NField.NFunction.NStore.NStrategy.NTitleMoneyType
{
	public class Metho : IStrategy, Swift.Infra.NFlyweight.IStrategy
	{
		/// <summary>
		/// Type is "Meso", matching StoreType.Meso rather than the class name.
		/// </summary>
		public string Type { get { return "Meso"; } }

		public StoreType GetStoreType()
		{
			return StoreType.Meso;
		}

		public long GetMoney(Logic.NTable.NFlyweight.NStore.Store.Flyweight.Title titleMoney)
		{
			Logic.NFeature.NProperty.Bag bag = Logic.Static.Entity.User.Bag;
			return bag.Money;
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
