/*
 * Starts an event coin shop purchase from the item popup. OnUp requires every coin item cost to be
 * held in the bag and the event purchase limit not to be reached. It then loads the shared
 * BuyItemInfo popup and stores the shop indices and price on it. LoadComplete opens that popup
 * with the event coin shop list and sets its cancel handler.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NShop {
	public class BtnBuy_EventCoin : NBase.NObject.IHandler {
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnBuy_EventCoin(NGameObject.NControl.NItemPopup.NData.Info info) {
			this.info = info;
		}

		public void OnDown() {
		}
		public void OnLongDown() {
		}
		public void OnHover() {
		}
		public void OnUp() {
			Logic.NFeature.NProperty.Bag bag = Logic.Static.Entity.User.Bag;
			foreach (Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.CoinItem coinItem in info.ContentsData.Shop.ShopItemFlyweight.CoinItems) {
				Logic.NFeature.NProperty.Bag.Sort bag_Sort;
				bool find = Logic.Static.Entity.User.Bag.SortTree.TryGetValue(coinItem.Code, out bag_Sort);
				// A coin that is missing from the bag counts the same as having too few of it.
				// With a cost of 3 coins and 2 held, the purchase stops at the first such coin.
				if (find == false || bag_Sort.StackCount < coinItem.Count.Value) {
					ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("EventCoinShop_LackItemCount");
					ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight languageClient = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("EventCoinShop_LackItemCount");
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(languageClient.Msg.Value, systemMessageFlyweight.MessageType.Flyweight);
					return;
				}
			}

			if (!info.ContentsData.Shop.ShopItemFlyweight.EventCountLimit.Null) {
				int count = NGameProcess.NStatic.NFunction.EventCountLimit.GetCount(info.ContentsData.Shop.ShopItemFlyweight.EventCountLimit.Code.Flyweight);
				// The limit counts as reached when the count equals it. With a limit of 3, a count
				// of 3 blocks the purchase.
				if (info.ContentsData.Shop.ShopItemFlyweight.EventCountLimit.Count.Value <= count) {
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("EventCoinShop_CountLimit");
					return;
				}
			}
						
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Only one BuyItemInfo popup may exist at a time, so a second press while it is open
			// or loading is ignored.
			if(field.BuyItemInfo != null) {
				return;
			}

			field.BuyItemInfo =
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BuyItemInfo>.Load(
					LoadComplete
				);
			field.BuyItemInfo.shopFlyIndex = info.ContentsData.Shop.ShopIndex;
			field.BuyItemInfo.shopArrayIndex = info.ContentsData.Shop.Index;
			field.BuyItemInfo.price = info.ContentsData.Shop.Price;
		}

		private void LoadComplete(NGameObject.NObject.NField.NControl.BuyItemInfo objectControl) {
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.BuyItemInfo);
			// The price and indices are passed again from info rather than read from the fields
			// set in OnUp.
			field.BuyItemInfo.Control.OpenByEventCoin(field.EventCoinShop.ItemShop.ShopListFlyweight, info.ItemFlyweight, info.ContentsData.Shop.Price, info.ContentsData.Shop.ShopIndex, info.ContentsData.Shop.Index, info.ContentsData.Shop.ItemNo, info.ContentsData.Shop.StackCount);
			field.BuyItemInfo.Control.Btn_BuyCancel.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NBuyItemInfo.Cancel_ItemPopup();
		}
	}
}
