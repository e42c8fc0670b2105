/*
 * Moves the item from the item popup to the shop's sell tab.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NShop {
	public class BtnSellPageMove : NBase.NObject.IHandler {
		private NGameObject.NControl.NItemPopup.NData.Info info;

		public BtnSellPageMove(NGameObject.NControl.NItemPopup.NData.Info info) {
			this.info = info;
		}

		public void OnDown() {
		}
		public void OnLongDown() {
		}
		public void OnHover() {
		}
		public void OnUp() {
			// The tab is switched to Sell before the slot is selected, and every popup is closed
			// only at the end.
			NGameProcess.NField.NFunction.NTransactionSet.NItemShop.ItemShop.ChangeTab(NGameObject.NControl.NTransactionSet.ItemShop.ETab.Sell);
			NGameProcess.NField.NFunction.NTransactionSet.NBag.ShopBag.ShopSellPageSelectSlot(info.ItemFeature);
			NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
		}
	}
}
