namespace NGameProcess.NField.NHandler.NControl.NAuctionSellInfoPopup
{
	/// <summary>
	/// The sell popup's cancel: it closes without registering.
	/// </summary>
	public class Cancel : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.NField.NControl.AuctionSellInfoPopup.Close();
		}
	}
}
