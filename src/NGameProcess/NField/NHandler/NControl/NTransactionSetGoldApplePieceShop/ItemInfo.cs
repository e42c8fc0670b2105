namespace NGameProcess.NField.NHandler.NControl.NTransactionSetGoldApplePieceShop
{
	/// <summary>
	/// Info button of a gold apple piece shop entry: the item shop's info popup, shown as a coin
	/// entry while that shop is open.
	/// </summary>
	public class ItemInfo : NTransactionSetItemShop.ItemInfo
	{
		public ItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price, int shopIndex, ushort index, ulong itemNo, int stackCount, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
			: base(flyweight, price, shopIndex, index, itemNo, stackCount, shopItemFlyweight)
		{
		}

		protected override bool IsShopOpen(NGameObject.NObject.Field field)
		{
			return field.GoldApplePieceShop != null && null != field.GoldApplePieceShop.Control;
		}

		protected override void Show()
		{
			NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowDummyEventCoinItemShopBuyItemInfo(flyweight, shopItemFlyweight);
		}
	}
}
