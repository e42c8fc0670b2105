/*
 * Closes every open item popup when the auction cancel button is released.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NAuction {
	public class BtnAuctionCancel : NBase.NObject.IHandler {
		public BtnAuctionCancel() {
		}

		public void OnDown() {
		}
		public void OnLongDown() {
		}
		public void OnHover() {
		}
		public void OnUp() {
			NGameProcess.NField.NFunction.NItemPopup.ItemPopup.CloseAll();
		}
	}
}
