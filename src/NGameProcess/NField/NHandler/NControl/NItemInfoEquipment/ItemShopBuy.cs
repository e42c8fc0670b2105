/*
 * Buy button for a shop entry in the item info popup. It carries the entry's item, price, shop and
 * array indices, item number, stack count and shop list data. On release it checks the currency of
 * the open shop; on a shortfall it shows the matching notice and stops. Otherwise it closes and
 * unloads the info popup. It then loads either the gold leaf buy dialog or the general buy dialog
 * into its Field slot and sets the shop index, array index and price on the handle. The load
 * callback opens that dialog with the captured values and sets its cancel handler.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
	/// <summary>
	/// Buy button of the shop item info popup. It checks the price in the open shop's currency
	/// (gold leaf, coin items or money), closes the info popup and opens that shop's buy dialog for
	/// the captured entry.
	/// </summary>
	public class ItemShopBuy : NBase.NObject.IHandler
	{
		private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight;
		private int price;
		private int shopIndex;
		private ushort index;
		private ulong itemNo;
		private int stackCount;
		private Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight;

		public ItemShopBuy(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price, int shopIndex, ushort index, ulong itemNo, int stackCount, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
		{
			this.flyweight = flyweight;
			this.price = price;
			this.shopIndex = shopIndex;
			this.index = index;
			this.itemNo = itemNo;
			this.stackCount = stackCount;
			this.shopItemFlyweight = shopItemFlyweight;
		}

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			string lackCode = null;
			// The gold leaf shop takes precedence. The coin check covers the gold apple piece shop
			// or an entry whose buy type text is EventCoin. Every other case pays in money.
			if (field.GoldLeafShop != null)
			{
				if (Logic.Static.Entity.User.Bag.GoldLeaf < price)
					lackCode = "GoldLeafShop_Buy_Not_Enough_GoldLeaf";
			}
			else if (field.GoldApplePieceShop != null || (null != shopItemFlyweight && shopItemFlyweight.BuyType.Text.Equals("EventCoin")))
			{
				// Every coin requirement is checked, and a missing code or too small a stack sets
				// the same lack code; needing 5 of a coin while holding 3 fails.
				foreach (Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.CoinItem coinItem in shopItemFlyweight.CoinItems)
				{
					Logic.NFeature.NProperty.Bag.Sort sort;
					if (false == Logic.Static.Entity.User.Bag.SortTree.TryGetValue(coinItem.Code, out sort) || sort.StackCount < coinItem.Count.Value)
						lackCode = "EventCoinShop_LackItemCount";
				}
			}
			else if (Logic.Static.Entity.User.Bag.Money < price)
			{
				lackCode = "ItemShop_Buy_Not_Enough_Money";
			}

			if (null != lackCode)
			{
				var messageFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode(lackCode);
				var languageFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(lackCode);
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(languageFlyweight.Msg.Value, messageFlyweight.MessageType.Flyweight);
				return;
			}

			// The info popup is torn down for every purchase that passes the price check, before
			// either buy dialog is loaded.
			field.ItemInfoPopup.Control.Disable();
			field.ItemInfoPopup.FocusItem = null;
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
			field.ItemInfoPopup = null;

			// The dialog kind follows the same gold leaf test used for the price, so gold leaf
			// purchases never reach BuyItemInfo.
			if (field.GoldLeafShop != null)
			{
				// An open buy dialog blocks a second one.
				if (field.GoldLeafShopBuyPopup != null)
					return;
				field.GoldLeafShopBuyPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GoldLeafShopBuyPopup>.Load(LoadCompleteGoldLeaf);
				field.GoldLeafShopBuyPopup.shopFlyIndex = shopIndex;
				field.GoldLeafShopBuyPopup.shopArrayIndex = index;
				field.GoldLeafShopBuyPopup.price = price;
				return;
			}

			if (field.BuyItemInfo != null)
				return;
			// This one dialog serves money shops and both coin shops; LoadComplete chooses which
			// shop list fills it.
			field.BuyItemInfo = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BuyItemInfo>.Load(LoadComplete);
			field.BuyItemInfo.shopFlyIndex = shopIndex;
			field.BuyItemInfo.shopArrayIndex = index;
			field.BuyItemInfo.price = price;
		}

		private void LoadComplete(NGameObject.NObject.NField.NControl.BuyItemInfo objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.BuyItemInfo);

			// The dialog is filled from the list of the shop that is open.
			if (field.GoldApplePieceShop != null)
				field.BuyItemInfo.Control.OpenByEventCoin(field.GoldApplePieceShop.ItemShop.ShopListFlyweight, flyweight, price, shopIndex, index, itemNo, stackCount);
			else if (field.EventCoinShop != null)
				field.BuyItemInfo.Control.OpenByEventCoin(field.EventCoinShop.ItemShop.ShopListFlyweight, flyweight, price, shopIndex, index, itemNo, stackCount);
			else
				field.BuyItemInfo.Control.Open(field.Shop.ItemShop.ShopListFlyweight, flyweight, price, shopIndex, index, itemNo, stackCount);
			// The cancel handler is set after opening, whichever shop list was used.
			field.BuyItemInfo.Control.Btn_BuyCancel.Handler = new NTransactionSetItemShop.NBuyItemInfo.Cancel_ItemPopup();
		}

		private void LoadCompleteGoldLeaf(NGameObject.NObject.NField.NControl.GoldLeafShopBuyPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.GoldLeafShopBuyPopup);

			field.GoldLeafShopBuyPopup.Control.Enable(true);
			// The gold leaf dialog is filled from the gold leaf shop's own list, not from the
			// general shop's list.
			field.GoldLeafShopBuyPopup.Control.BuyPopup.Open(field.GoldLeafShop.shopListFly, flyweight, price, shopIndex, index, itemNo, stackCount);
			field.GoldLeafShopBuyPopup.Control.BuyPopup.BtnCancel.Handler = new NTransactionSetGoldLeafShop.BtnBuyCancel_ItemPopup();
		}
	}
}
