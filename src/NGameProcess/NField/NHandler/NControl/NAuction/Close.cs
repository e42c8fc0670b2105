namespace NGameProcess.NField.NHandler.NControl.NAuction
{
	/// <summary>
	/// The auction's close button: its popups and the auction close, and the menu it was opened
	/// from opens again.
	/// </summary>
	public class Close : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameProcess.NField.NFunction.Auction.AuctionPopupAllClose();
			NGameObject.NObject.NField.NControl.Auction.Close();

			if (NGameProcess.NField.NFunction.NUI.Menu.CheckMemory())
				NGameProcess.NField.NFunction.NUI.Menu.Enable();
		}
	}
}
