namespace NGameProcess.NField.NHandler.NControl.NAuctionOverhaulPopup
{
	/// <summary>
	/// Confirm button of the auction overhaul notice: the notice closes.
	/// </summary>
	public class Confirm : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.NField.NControl.AuctionOverhaulPopup.Close();
		}
	}
}
