/*
 * Starts a gold leaf shop purchase from the item popup. OnUp compares the user's gold leaf with
 * the listed price and then loads the GoldLeafShopBuyPopup, storing the shop indices and price on
 * it. LoadComplete enables the popup, opens its buy panel with the gold leaf shop list, and sets
 * the handler that cancels back to the item popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NShop {
	public class BtnBuy_Goldleaf : NBase.NObject.IHandler {
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnBuy_Goldleaf(NGameObject.NControl.NItemPopup.NData.Info info) {
			this.info = info;
		}

		public void OnDown() {
		}
		public void OnLongDown() {
		}
		public void OnHover() {
		}
		public void OnUp() {
			long userGoldLeaf = Logic.Static.Entity.User.Bag.GoldLeaf;
			// Having exactly the price is enough. With 100 gold leaf, a price of 100 proceeds and
			// a price of 101 shows the message.
			if(userGoldLeaf < info.ContentsData.Shop.Price) {
				ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessageClient = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("GoldLeafShop_Buy_Not_Enough_GoldLeaf");
				ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight languageClient = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("GoldLeafShop_Buy_Not_Enough_GoldLeaf");
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(languageClient.Msg.Value, systemMessageClient.MessageType.Flyweight);
				return;
			}

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// A popup that is already open or loading makes the press do nothing.
			if(field.GoldLeafShopBuyPopup != null) {
				return;
			}

			field.GoldLeafShopBuyPopup =
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GoldLeafShopBuyPopup>.Load(
					LoadComplete
				);
			field.GoldLeafShopBuyPopup.shopFlyIndex = info.ContentsData.Shop.ShopIndex;
			field.GoldLeafShopBuyPopup.shopArrayIndex = info.ContentsData.Shop.Index;
			field.GoldLeafShopBuyPopup.price = info.ContentsData.Shop.Price;
		}

		private void LoadComplete(NGameObject.NObject.NField.NControl.GoldLeafShopBuyPopup objectControl) {
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.GoldLeafShopBuyPopup);
			// The control is enabled before the buy panel is opened, and the cancel handler is set
			// only after Open.
			field.GoldLeafShopBuyPopup.Control.Enable(true);
			field.GoldLeafShopBuyPopup.Control.BuyPopup.Open(field.GoldLeafShop.shopListFly, info.ItemFlyweight, info.ContentsData.Shop.Price, info.ContentsData.Shop.ShopIndex, info.ContentsData.Shop.Index, info.ContentsData.Shop.ItemNo, info.ContentsData.Shop.StackCount);
			field.GoldLeafShopBuyPopup.Control.BuyPopup.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop.BtnBuyCancel_ItemPopup();
		}
	}
}
