/*
 * Handles release of a buy button priced in the Mureung character coin. OnUp reads that coin's
 * stock, shows a not-enough message when it is below the store cost, and otherwise loads the
 * shared Field.BuyItemInfo control. LoadComplete opens it with the product list and cost.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NStore
{
	public class BtnBuy_Mureung : NBase.NObject.IHandler
	{
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnBuy_Mureung(NGameObject.NControl.NItemPopup.NData.Info info)
		{
			this.info = info;
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			// The balance starts at 0 so that a player with no Mureung stock is treated as having
			// none.
			long money = 0;
			Logic.NFeature.NProperty.CharacterCoin.Stock coin = Logic.Static.Entity.User.CharacterCoin.Search(Logic.NFeature.NProperty.CharacterCoin.EType.Mureung);

			// Without a stock entry the balance stays 0: any positive cost is rejected, and a cost
			// of 0 proceeds.
			if (coin != null)
			{
				money = coin.value;
			}

			if (money < info.ContentsData.Store.Cost)
			{
				// Message type and localized text come from two tables looked up by the same code.
				ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("ItemShop_Mureung_Buy_Not_Enough_Money");
				ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight binaryFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("ItemShop_Mureung_Buy_Not_Enough_Money");
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(binaryFlyweight.Msg.Value, systemMessageFlyweight.MessageType.Flyweight);

				return;
			}

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.BuyItemInfo != null)
			{
				// A control already held in Field.BuyItemInfo makes this release a no-op.
				return;
			}

			field.BuyItemInfo = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BuyItemInfo>.Load(LoadComplete);
		}

		public void LoadComplete(NGameObject.NObject.NField.NControl.BuyItemInfo objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			
			// The loaded control must be the one stored in the Field by OnUp.
			Swift.Infra.Trace.Assert(objectControl == field.BuyItemInfo);

			NGameObject.NObject.Static.Instance.Field.BuyItemInfo.Control.Open(info.ContentsData.Store.ProductListFlyweight, info.ContentsData.Store.Cost);
		}
	}
}
