namespace NGameProcess.NField.NHandler.NControl.NTransactionSetGoldLeafShop
{
	/// <summary>
	/// Info button of a gold leaf shop entry: the item shop's info popup, shown with the gold leaf
	/// price while that shop is open.
	/// </summary>
	public class ItemInfo : NTransactionSetItemShop.ItemInfo
	{
		public ItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price, int shopIndex, ushort index, ulong itemNo, int stackCount)
			: base(flyweight, price, shopIndex, index, itemNo, stackCount, null)
		{
		}

		protected override bool IsShopOpen(NGameObject.NObject.Field field)
		{
			return field.GoldLeafShop != null && null != field.GoldLeafShop.Control;
		}

		protected override NGameObject.NControl.NItemPopup.Types.ContentsType PopupContentsType
		{
			get { return NGameObject.NControl.NItemPopup.Types.ContentsType.Shop_Goldleaf_Buy; }
		}

		protected override NGameObject.NControl.NItemPopup.Types.ButtonType PopupButtonType
		{
			get { return NGameObject.NControl.NItemPopup.Types.ButtonType.Shop_Goldleaf_Buy; }
		}

		protected override void Show()
		{
			NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowDummyGoldLeafShopBuyItemInfo(flyweight, price);
		}
	}
}
