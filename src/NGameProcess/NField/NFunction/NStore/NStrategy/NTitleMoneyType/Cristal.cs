namespace NGameProcess.NField.NFunction.NStore.NStrategy.NTitleMoneyType
{
	/// <summary>
	/// Shop header strategy that shows the account's crystals; its add button opens the crystal
	/// charge popup.
	/// </summary>
	public class Cristal : IStrategy, Swift.Infra.NFlyweight.IStrategy
	{
		public string Type { get { return "Cristal"; } }

		public StoreType GetStoreType()
		{
			return StoreType.Cristal;
		}

		public long GetMoney(Logic.NTable.NFlyweight.NStore.Store.Flyweight.Title titleMoney)
		{
			return Logic.Static.Entity.Account.Cash;
		}

		public bool IsMoneyAddIconEnable()
		{
			return true;
		}

		public void MoneyAddIconEvent()
		{
			NGameProcess.NStatic.NFunction.CristalCharge.Open();
		}
	}
}
