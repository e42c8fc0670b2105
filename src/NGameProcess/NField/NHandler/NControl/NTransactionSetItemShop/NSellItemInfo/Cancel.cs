namespace NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop.NSellItemInfo
{
	/// <summary>
	/// Cancel and close buttons of the sell dialog opened from the sell page: the dialog closes.
	/// The sell type and the single-item data it is built with name what the dialog was opened for.
	/// </summary>
	public class Cancel : Cancel_ItemPopup
	{
		public Cancel(NGameObject.NControl.SellItemInfo.SellType sellType, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price, int shopIndex, ushort index, ulong itemNo, int stackCount)
		{
		}
	}
}
