/*
 * Starts a purchase paid in the Mureung character coin from the item popup. OnUp looks up that
 * coin stock, treating an absent stock as zero, and compares it with the price. It then loads the
 * shared BuyItemInfo popup and records the shop indices and price. LoadComplete opens the same
 * item shop purchase popup and sets its cancel handler.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NShop {
	public class BtnBuy_Mureung : NBase.NObject.IHandler {
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnBuy_Mureung(NGameObject.NControl.NItemPopup.NData.Info info) {
			this.info = info;
		}

		public void OnDown() {
		}
		public void OnLongDown() {
		}
		public void OnHover() {
		}
		public void OnUp() {
			long userMureung = 0L;
			Logic.NFeature.NProperty.CharacterCoin.Stock have = Logic.Static.Entity.User.CharacterCoin.Search(Logic.NFeature.NProperty.CharacterCoin.EType.Mureung);
			// With no stock entry the balance stays 0, so any positive price shows the not-enough
			// message while a price of 0 still proceeds.
			if (have != null) userMureung = have.value;
			if(userMureung < info.ContentsData.Shop.Price) {
				ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessageClient = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("ItemShop_Mureung_Buy_Not_Enough_Money");
				ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight languageClient = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("ItemShop_Mureung_Buy_Not_Enough_Money");
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(languageClient.Msg.Value, systemMessageClient.MessageType.Flyweight);
				return;
			}

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Any BuyItemInfo popup that is already open or loading, from this or another shop
			// button, makes this press do nothing.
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
			// The same Open call and item shop list are used as for money purchases; only the
			// balance check differs.
			field.BuyItemInfo.Control.Open(field.Shop.ItemShop.ShopListFlyweight, info.ItemFlyweight, info.ContentsData.Shop.Price, info.ContentsData.Shop.ShopIndex, info.ContentsData.Shop.Index, info.ContentsData.Shop.ItemNo, info.ContentsData.Shop.StackCount);
			field.BuyItemInfo.Control.Btn_BuyCancel.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NBuyItemInfo.Cancel_ItemPopup();
		}
	}
}
