/*
 * Checks whether the item shown in the item popup may be listed at auction and, if it may, asks
 * the server for its standard sale price. The checks run in order, and the first one that fails
 * shows a system message and stops the handler. The order is free listing space, a tradable item,
 * not one of quick slots 0 or 1, and not a sealed equipment item.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NAuction {
	public class BtnAuctionSell : NBase.NObject.IHandler {
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnAuctionSell(NGameObject.NControl.NItemPopup.NData.Info info) {
			this.info = info;
		}

		public void OnDown() {
		}
		public void OnLongDown() {
		}
		public void OnHover() {
		}
		public void OnUp() {
			Logic.NFeature.Item itemFeature = info.ItemFeature;

			int totalTradeItemSpaceSize = Logic.Static.Entity.User.Auction.TotalTradeItemSpaceSize;
			int currentSellAuctionCount = Logic.Static.Entity.User.Auction.TradeSellItemTree.Count;
			bool isOverMax = true;
			// This blocks listing once the active sell listings reach the capacity. With a
			// capacity of 10, 10 listings stop here and 9 continue.
			if(totalTradeItemSpaceSize <= currentSellAuctionCount) isOverMax = false;
			if(isOverMax == false) {
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Auction_MaxTradeSpaceSizeOver");
				return;
			}
			if(itemFeature.Base.Flyweight.Trade == false) {
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Auction_ImpossibleTradeItem");
				return;
			}
			System.Collections.Generic.Dictionary<byte, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> quickSlotFlyTree =
				Logic.Static.Entity.User.QuickSlot.ItemTree;
			// Each slot is checked with ContainsKey first, so an empty quick slot never matches.
			if(quickSlotFlyTree.ContainsKey(0) && itemFeature.Base.Flyweight == quickSlotFlyTree[0]) {
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Auction_CanNotSellQuickSlotItem");
				return;
			}
			if(quickSlotFlyTree.ContainsKey(1) && itemFeature.Base.Flyweight == quickSlotFlyTree[1]) {
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Auction_CanNotSellQuickSlotItem");
				return;
			}
			if (!itemFeature.Base.Flyweight.Equip.Null) {
				// IsSealed is only read when the flyweight has equipment data.
				if(itemFeature.Equip.IsSealed == true) {
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Auction_CanNotSellSealedItem");
					return;
				}
			}
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NObject.NField.NControl.Auction auctionControl = field.Auction;
			// If the auction control cannot take a response now, the press ends silently and no
			// request is sent.
			if(false == auctionControl.CanUseResponse(true)) {
				return;
			}
			Logic.NPerform.NGame.NAuction.QA_ItemSalesStandardPrice.Send(itemFeature.Base.ItemNo);
		}
	}
}
