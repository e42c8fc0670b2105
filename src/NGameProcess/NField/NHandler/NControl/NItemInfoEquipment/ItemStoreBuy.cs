/*
 * Handles the buy button of a store item's info popup. On release it resolves the product's buy
 * type through its strategy and checks that the player holds enough of the matching currency or
 * event coins. It then closes the item info popup and loads the BuyItemInfo popup, whose load
 * callback opens the purchase with the product flyweight and cost given at construction. EventCoin
 * and Goldapple_Piece products open through LoadComplete_EventCoinShop, while Metho, Mureung and
 * GoldLeaf products share a tail that uses LoadComplete_ItemShop. Any other buy type, or a field
 * with no store, does nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
    public class ItemStoreBuy : NBase.NObject.IHandler
	{
		// Constructor.
		private Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight;
		/// <summary>
		/// Price checked against the Metho, Mureung or GoldLeaf balance, and passed to whichever
		/// Open call the load callback makes.
		/// </summary>
		private int                                                   cost;
		public ItemStoreBuy(
			Logic.NTable.NFlyweight.NStore.ProductList.Flyweight productListFlyweight, 
			int                                                   cost)
		{
			this.productListFlyweight = productListFlyweight;
			this.cost                 = cost;
		}
		// IHandler.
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
			// The product's BuyType value is expected to carry a strategy object, and its
			// GetBuyType picks which branch below runs.
			NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.IStrategy iStrategy = productListFlyweight.BuyType.Value as NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.IStrategy;
			NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.BuyType buyType = iStrategy.GetBuyType();
			
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Without an open store the tap is ignored before any balance check or popup change.
			if (field.Store == null)
				return;
			
			if(buyType == NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.BuyType.EventCoin)
			{
				Logic.NFeature.NProperty.Bag bag = Logic.Static.Entity.User.Bag;
				
				//이벤트 코인이 충분한지 체크.
				foreach(var item in productListFlyweight.CoinItems)
				{
					Logic.NFeature.NProperty.Bag.Sort value;
					// Every coin item the product requires must be in the bag with at least its
					// required count. A requirement of 5 against a stack of 3, or a code absent
					// from SortTree, stops here with the LackItemCount message.
					bool ret = Logic.Static.Entity.User.Bag.SortTree.TryGetValue(item.Code, out value);
					
					if(!ret ||
					   value.StackCount < item.Count.Value)
					{
						// The same key selects both the system message type and the localized text
						// passed to Notify.
						var sysMsgFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("EventCoinShop_LackItemCount");
						var languageFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("EventCoinShop_LackItemCount");
						
						NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(languageFlyweight.Msg.Value, sysMsgFlyweight.MessageType.Flyweight);
						return;
					}
				}
				
				//seqCountLimit 체크.
				if (productListFlyweight.EventCountLimit.Null == false)
				{
					// GetCount gives how many times this limit has been used. With a limit of 3
					// and a count of 3 the purchase is refused, so only counts below the limit
					// pass.
					int count = NGameProcess.NStatic.NFunction.EventCountLimit.GetCount (productListFlyweight.EventCountLimit.Code.Flyweight);
					
					if (productListFlyweight.EventCountLimit.Count.Value <= count)
					{
						NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("EventCoinShop_CountLimit");
						return;
					}
				}
				
				// The item info popup is disabled, cleared and unloaded before the buy popup
				// loads, and the field reference is nulled so later handlers see it as closed.
				field.ItemInfoPopup.Control.Disable();
				field.ItemInfoPopup.FocusItem = null;
				
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
				field.ItemInfoPopup = null;
				
				// If a BuyItemInfo popup already exists no second load starts, though the item
				// info popup has already been closed above.
				if (field.BuyItemInfo != null)
					return;
				
				field.BuyItemInfo = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BuyItemInfo>.Load(LoadComplete_EventCoinShop);
				return;
			}
			else if (buyType == NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.BuyType.Goldapple_Piece)
			{
				// Goldapple_Piece products skip every balance and limit check and go straight to
				// the event-coin purchase popup.
				field.ItemInfoPopup.Control.Disable();
				field.ItemInfoPopup.FocusItem = null;
				
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
				field.ItemInfoPopup = null;
				
				if (field.BuyItemInfo != null)
					return;
				
				field.BuyItemInfo = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BuyItemInfo>.Load(LoadComplete_EventCoinShop);
				return;
			}
			else if (buyType == NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.BuyType.Metho) // AKA 메소
			{
				// Metho is compared against Bag.Money. With a cost of 500 and 499 in the bag, the
				// not-enough-money message shows and nothing closes.
				long money = Logic.Static.Entity.User.Bag.Money;
				
				if (money < cost)
				{
					var sysMsgFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("ItemShop_Buy_Not_Enough_Money");
					var languageFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("ItemShop_Buy_Not_Enough_Money");
					
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(languageFlyweight.Msg.Value, sysMsgFlyweight.MessageType.Flyweight);
					return;
				}
			}
			else if (buyType == NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.BuyType.Mureung) // AKA 무릉
			{
				long money = 0;
				// A missing Mureung coin entry counts as a balance of 0, so any positive cost is
				// refused.
				var money2 = Logic.Static.Entity.User.CharacterCoin.Search(Logic.NFeature.NProperty.CharacterCoin.EType.Mureung);
				if (money2 != null)
					money = money2.value;
				
				if (money < cost)
				{
					var sysMsgFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("ItemShop_Mureung_Buy_Not_Enough_Money");
					var languageFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("ItemShop_Mureung_Buy_Not_Enough_Money");
					
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(languageFlyweight.Msg.Value, sysMsgFlyweight.MessageType.Flyweight);
					return;
				}
			}
			else if (buyType == NGameProcess.NField.NFunction.NStore.NStrategy.NBuyType.BuyType.GoldLeaf) // AKA 골드잎
			{
				// GoldLeaf is read from the bag and checked the same way as Metho, with its own
				// message key.
				long GoldLeaf = Logic.Static.Entity.User.Bag.GoldLeaf;
				
				if (GoldLeaf < cost)
				{
					var sysMsgFlyweight = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode("GoldLeafShop_Buy_Not_Enough_GoldLeaf");
					var languageFlyweight = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode("GoldLeafShop_Buy_Not_Enough_GoldLeaf");
					
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(languageFlyweight.Msg.Value, sysMsgFlyweight.MessageType.Flyweight);
					return;
				}
			}
			else
				return;
			
			// Shared tail for Metho, Mureung and GoldLeaf, reached only when the balance covered
			// the cost.
			field.ItemInfoPopup.Control.Disable();
			field.ItemInfoPopup.FocusItem = null;
			
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
            field.ItemInfoPopup = null;
			
			if (field.BuyItemInfo != null)
				return;
			
            // The callback fires with the loaded control and opens it in item-shop mode.
            field.BuyItemInfo = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BuyItemInfo>.Load(LoadComplete_ItemShop);
		}
		public void LoadComplete_ItemShop(
			NGameObject.NObject.NField.NControl.BuyItemInfo objectControl)
		{
			NGameObject.NObject.Field     field     = NGameObject.NObject.Static.Instance.Field;
            // The loaded control must be the one OnUp stored in field.BuyItemInfo.
            Swift.Infra.Trace.Assert(objectControl == field.BuyItemInfo);
			
			// cost is widened to long for Open, while OpenByEventCoin below takes the int as is.
			NGameObject.NObject.Static.Instance.Field.BuyItemInfo.Control.Open(productListFlyweight, (long)cost);
		}
		public void LoadComplete_EventCoinShop(
			NGameObject.NObject.NField.NControl.BuyItemInfo objectControl)
		{
			NGameObject.NObject.Field     field     = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.BuyItemInfo);
			
			// Event-coin and Goldapple_Piece purchases open through OpenByEventCoin with the same
			// product and cost.
			NGameObject.NObject.Static.Instance.Field.BuyItemInfo.Control.OpenByEventCoin(productListFlyweight, cost);
		}
	}
}
