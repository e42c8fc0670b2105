/*
 * Starts a gold apple piece shop purchase from the item popup. OnUp requires every coin item cost
 * to be present in the bag in sufficient stack. It then loads the shared BuyItemInfo popup and
 * records the shop indices and price on it. LoadComplete opens that popup through OpenByEventCoin,
 * using the gold apple piece shop list, and sets its cancel handler.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NShop {
	public class BtnBuy_GoldApplePiece : NBase.NObject.IHandler {
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnBuy_GoldApplePiece(NGameObject.NControl.NItemPopup.NData.Info info) {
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
				// A missing coin item and a stack smaller than the cost both stop the purchase.
				// The message shown uses the EventCoinShop_LackItemCount code.
				if (find == false || bag_Sort.StackCount < coinItem.Count.Value) {
					ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("EventCoinShop_LackItemCount");
					ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight languageClient = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("EventCoinShop_LackItemCount");
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(languageClient.Msg.Value, systemMessageFlyweight.MessageType.Flyweight);
					return;
				}
			}
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Only one BuyItemInfo popup may exist at a time, so repeated presses are ignored
			// until it is cleared.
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
			// The shop list comes from field.GoldApplePieceShop, so that shop's control must exist
			// on the field when the callback runs.
			NGameObject.NObject.Static.Instance.Field.BuyItemInfo.Control.OpenByEventCoin(field.GoldApplePieceShop.ItemShop.ShopListFlyweight, info.ItemFlyweight, info.ContentsData.Shop.Price, info.ContentsData.Shop.ShopIndex, info.ContentsData.Shop.Index, info.ContentsData.Shop.ItemNo, info.ContentsData.Shop.StackCount);
			field.BuyItemInfo.Control.Btn_BuyCancel.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NBuyItemInfo.Cancel_ItemPopup();
		}
	}
}
