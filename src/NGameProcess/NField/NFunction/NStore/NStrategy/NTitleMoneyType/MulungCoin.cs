/*
 * Store money strategy for Mulung coins, taken from the current user's character coin stock of the
 * Mureung type; the add-money icon stays off.
 */
namespace NGameProcess.NField.NFunction.NStore.NStrategy.NTitleMoneyType
{
	public class MulungCoin : IStrategy, Swift.Infra.NFlyweight.IStrategy
	{
		public string Type { get { return "MulungCoin"; } }

		public StoreType GetStoreType()
		{
			return StoreType.MulungCoin;
		}

		public long GetMoney(Logic.NTable.NFlyweight.NStore.Store.Flyweight.Title titleMoney)
		{
			Logic.NFeature.NProperty.CharacterCoin characterCoin = Logic.Static.Entity.User.CharacterCoin;
			Logic.NFeature.NProperty.CharacterCoin.Stock stock = characterCoin.Search(Logic.NFeature.NProperty.CharacterCoin.EType.Mureung);
			// A user with no Mureung stock shows a balance of 0 instead of failing on a null
			// stock.
			if (null == stock)
			{
				return 0;
			}
			return stock.value;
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
