namespace NGameProcess.NField.NFunction.NStore.NStrategy.NTitleMoneyType
{
	/// <summary>
	/// Shop header strategy that shows how many of the title's money item the bag holds.
	/// </summary>
	public class GoldapplePiece : IStrategy, Swift.Infra.NFlyweight.IStrategy
	{
		public string Type { get { return "GoldApplePiece"; } }

		public StoreType GetStoreType()
		{
			return StoreType.Goldapple_Piece;
		}

		public long GetMoney(Logic.NTable.NFlyweight.NStore.Store.Flyweight.Title titleMoney)
		{
			Logic.NFeature.NProperty.Bag.Sort sort;
			// A title without its money item, or a bag without it, shows 0.
			if (null == titleMoney.MoneyItemCode || false == Logic.Static.Entity.User.Bag.SortTree.TryGetValue(titleMoney.MoneyItemCode, out sort))
			{
				return 0;
			}
			return sort.StackCount;
		}

		/// <summary>
		/// Always false, so no add button is offered and MoneyAddIconEvent stays empty.
		/// </summary>
		public bool IsMoneyAddIconEnable()
		{
			return false;
		}

		public void MoneyAddIconEvent()
		{
		}
	}
}
