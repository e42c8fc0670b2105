/*
 * Starts selling one item from the item shop's sell page. OnUp requires at least one selected sell
 * item and no open SellItemInfo popup. It then loads that popup and stages the item, list index,
 * shop index, item number, stack count and price on it. LoadComplete copies the staged values into
 * the popup's control, wires the cancel, close and confirm buttons, and opens the popup in
 * singular mode.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NShop {
	public class BtnSell : NBase.NObject.IHandler {
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnSell(NGameObject.NControl.NItemPopup.NData.Info info) {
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
			NGameObject.NControl.NTransactionSet.ItemShop itemShop = NGameObject.NObject.Static.Instance.Field.Shop.ItemShop;
			// An empty selection list shows Shop_NotExistSellItem and nothing is loaded.
			if(0 >= itemShop.PageSell.SelectList.Count) {
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Shop_NotExistSellItem");
				return;
			}

			if(field.SellItemInfo != null) {
				return;
			}

			field.SellItemInfo =
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SellItemInfo>.Load(
					LoadComplete
				);
			// These values are held on the popup object until the control exists, and LoadComplete
			// then copies them across.
			field.SellItemInfo.itemFlyweight = info.ItemFlyweight;
			field.SellItemInfo.index = info.ContentsData.Shop.ListKeyIndex;
			field.SellItemInfo.shopFlyIndex = info.ContentsData.Shop.ShopIndex;
			field.SellItemInfo.itemNo = info.ContentsData.Shop.ItemNo;
			field.SellItemInfo.stackCount = info.ContentsData.Shop.StackCount;
			field.SellItemInfo.price = info.ContentsData.Shop.Price;
		}

		private void LoadComplete(NGameObject.NObject.NField.NControl.SellItemInfo objectControl) {
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.SellItemInfo);
			field.SellItemInfo.Control.itemFlyweight = field.SellItemInfo.itemFlyweight;
			field.SellItemInfo.Control.index = field.SellItemInfo.index;
			field.SellItemInfo.Control.shopFlyIndex = field.SellItemInfo.shopFlyIndex;
			field.SellItemInfo.Control.itemNo = field.SellItemInfo.itemNo;
			field.SellItemInfo.Control.stackCount = field.SellItemInfo.stackCount;
			field.SellItemInfo.Control.price = field.SellItemInfo.price;
			field.SellItemInfo.Control.Btn_Cancel.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NSellItemInfo.Cancel_ItemPopup();
			// The close button gets the same cancel handler as the cancel button, so both end the
			// sale the same way.
			field.SellItemInfo.Control.Btn_Close.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NSellItemInfo.Cancel_ItemPopup();
			field.SellItemInfo.Control.Btn_Confirm.Handler = new NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NSellItemInfo.Confirm();
			// Open runs last, after the values and handlers are in place on the control.
			field.SellItemInfo.Control.Open(NGameObject.NControl.SellItemInfo.SellType.Singular);
		}
	}
}
