namespace NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop
{
	/// <summary>
	/// Buy button of the gold leaf buy dialog: asks the server to sell the shop's good at that
	/// offset for its gold leaf price.
	/// </summary>
	public class BtnBuy_ItemPopup : NBase.NObject.IHandler
	{
		int		shopIndex;
		ushort	index;
		ushort	itemIndex;

		public BtnBuy_ItemPopup(int shopIndex, ushort index, ushort itemIndex) { this.shopIndex = shopIndex; this.index = index; this.itemIndex = itemIndex; }
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			Logic.NPerform.NGame.NItem.CQ_BuyItem.Send(shopIndex, index, itemIndex);
		}
	}
}
