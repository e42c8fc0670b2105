/*
 * Opens the auction purchase popup for the auction item focused in the search results, then fills
 * it once its UI has loaded. OnUp creates the popup through the resource loader, stores it on the
 * shared field object and gives it the focused item. LoadComplateUI reads that item back from the
 * field to wire the Submit and Close handlers and to show grade, label, stack count, starforce,
 * name, icon and price. While field.AuctionBuyItemPopup is non-null, further presses do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NAuction {
	public class BtnAuctionBuy : NBase.NObject.IHandler {
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnAuctionBuy(NGameObject.NControl.NItemPopup.NData.Info info) {
			this.info = info;
		}

		public void OnDown() {
		}
		public void OnLongDown() {
		}
		public void OnHover() {
		}
		public void OnUp() {
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			NGameObject.NObject.NField.NControl.Auction fieldControl = field.Auction;
			// With no auction control on the field there is nothing to buy from, so the press is
			// ignored.
			if(fieldControl == null) {
				return;
			}

			if(field.AuctionBuyItemPopup != null) {
				return;
			}

			field.AuctionBuyItemPopup =
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.AuctionBuyItemPopup>.Load(
					LoadComplateUI
				);
			// LoadComplateUI reads FocusItem back from this popup, so it relies on this assignment
			// being made before the load callback runs.
			field.AuctionBuyItemPopup.FocusItem = info.ContentsData.AuctionSearchItemSelect.FocusAuctionItem;
		}

		private void LoadComplateUI(NGameObject.NObject.NField.NControl.AuctionBuyItemPopup objectControl) {
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// Every later line uses field.AuctionBuyItemPopup rather than the argument, so the two
			// must be the same object.
			Swift.Infra.Trace.Assert(objectControl == field.AuctionBuyItemPopup);

			field.AuctionBuyItemPopup.Control.Enable(true);
			field.AuctionBuyItemPopup.Control.SubmitButton.Handler =
				new NGameProcess.NField.NHandler.NControl.NAuctionBuyItemPopup.Submit();
			field.AuctionBuyItemPopup.Control.CancelButton.Handler =
				new NGameProcess.NField.NHandler.NControl.NAuctionBuyItemPopup.Close();

			Logic.NFeature.NProperty.Auction.AuctionItem auctionItem = field.AuctionBuyItemPopup.FocusItem;
			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemLogic = field.AuctionBuyItemPopup.FocusItem.Flyweight;
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemClient = itemLogic.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			ClientLogic.Table.NFlyweight.NItem.Grade.Flyweight grade = NGameProcess.NField.NFunction.NAuction.Common.GetItemGrade(itemClient);
			if(grade != null) {
				field.AuctionBuyItemPopup.Control.ItemGrade.SetSprite(grade.IconName.Value);
			}
			else {
				field.AuctionBuyItemPopup.Control.ItemGrade.Disable();
			}

			if(auctionItem.Item.Equip != null) {
				Logic.NTable.NFlyweight.NMasterPiece.Label.Flyweight label = auctionItem.Item.Equip.LabelFlyweight;
				// The masterpiece label is set only for equipment whose flyweight has a
				// masterpiece entry and that has a label flyweight.
				if(!itemLogic.Equip.MasterPiece.Null && label != null) {
					field.AuctionBuyItemPopup.Control.Label.SetSprite(label.IconName.Value);
				}
			}

			int stackCount = Logic.NFeature.Item.GetStackCount(auctionItem.Item);
			// A single item shows no count, while a stack of 5 shows "5".
			if(1 < stackCount) {
				field.AuctionBuyItemPopup.Control.ItemStackCount.SetText(stackCount.ToString());
			}

			int upgrade = NGameProcess.NField.NFunction.NAuction.Common.GetStarforceUpgrade(auctionItem.Item);
			if(0 < upgrade) {
				field.AuctionBuyItemPopup.Control.StarforceUpgrade.SetStarforce(upgrade);
			}

			string name = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemClient.Language);
			field.AuctionBuyItemPopup.Control.ItemName.SetText(name);
			field.AuctionBuyItemPopup.Control.ItemIcon.SetSpriteCustomSize(itemClient.IconName, ClientLogic.Table.NFlyweight.NSystem.Sprite.EIconSizeType.Big); // カスタムアイコン

			long userMoney = Logic.Static.Entity.User.Bag.Money - auctionItem.SellPrice;
			// With 500 money and a price of 800, 500 - 800 = -300 shows red; at exactly 800 the
			// result is 0 and orange is used.
			if(0 > userMoney) {
				field.AuctionBuyItemPopup.Control.Money.SetColor(UnityEngine.Color.red);
			}
			else {
				field.AuctionBuyItemPopup.Control.Money.SetColor(new UnityEngine.Color(0.9f, 0.5f, 0.0f));
			}

			field.AuctionBuyItemPopup.Control.Money.SetText(auctionItem.SellPrice);
		}
	}
}
