namespace NGameProcess.NField.NHandler.NControl.NTransactionSetItemShop
{
	/// <summary>
	/// Info button of an item shop entry: loads the item info popup with the entry's buy and cancel
	/// buttons on every panel and shows the entry. With the new item popup in force, that popup
	/// opens on the entry with the shop's buy button instead.
	/// </summary>
	public class ItemInfo : NBase.NObject.IHandler
	{
		protected Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight;
		protected int price;
		private int shopIndex;
		private ushort index;
		private ulong itemNo;
		private int stackCount;
		protected Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight;

		public ItemInfo(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight, int price, int shopIndex, ushort index, ulong itemNo, int stackCount, Logic.NTable.NFlyweight.NShop.ShopList.Flyweight.Item shopItemFlyweight)
		{
			this.flyweight = flyweight;
			this.price = price;
			this.shopIndex = shopIndex;
			this.index = index;
			this.itemNo = itemNo;
			this.stackCount = stackCount;
			this.shopItemFlyweight = shopItemFlyweight;
		}

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		/// <summary>
		/// The shop this entry belongs to is still open.
		/// </summary>
		protected virtual bool IsShopOpen(NGameObject.NObject.Field field)
		{
			return field.Shop != null && null != field.Shop.Control;
		}

		/// <summary>
		/// The new item popup's contents and buttons for this shop's goods.
		/// </summary>
		protected virtual NGameObject.NControl.NItemPopup.Types.ContentsType PopupContentsType
		{
			get { return NGameObject.NControl.NItemPopup.Types.ContentsType.Shop_Metho_Buy; }
		}

		protected virtual NGameObject.NControl.NItemPopup.Types.ButtonType PopupButtonType
		{
			get { return NGameObject.NControl.NItemPopup.Types.ButtonType.Shop_Metho_Buy; }
		}

		protected virtual void Show()
		{
			NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowDummyItemShopBuyItemInfo(flyweight, price);
		}

		public void OnUp()
		{
			if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08])
			{
				NGameObject.NControl.NItemPopup.NData.ContentsData contentsData = new NGameObject.NControl.NItemPopup.NData.ContentsData();
				contentsData.Shop = new NGameObject.NControl.NItemPopup.NData.ContentsData.ShopData(price, shopIndex, index, index, itemNo, stackCount, shopItemFlyweight);
				NGameObject.NControl.NItemPopup.NData.OpenPopupData openPopupData = new NGameObject.NControl.NItemPopup.NData.OpenPopupData();
				openPopupData.BaseOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(PopupContentsType, PopupButtonType, contentsData, true);
				openPopupData.CompareOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(NGameObject.NControl.NItemPopup.Types.ContentsType.None, NGameObject.NControl.NItemPopup.Types.ButtonType.Compare, (NGameObject.NControl.NItemPopup.NData.ContentsData)null, true);
				openPopupData.ItemFlyweight = flyweight;
				NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(openPopupData);
				return;
			}

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// A popup already loading or open blocks a second one.
			if (field.ItemInfoPopup != null)
				return;

			field.ItemInfoPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadComplete);
		}

		private void LoadComplete(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// The shop closed during the load: the popup is dropped.
			if (false == IsShopOpen(field))
			{
				NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
				field.ItemInfoPopup = null;
				return;
			}

			NGameObject.NControl.ItemInfoPopup control = field.ItemInfoPopup.Control;
			control.Enable(true);
			control.ScreenInputBlock.SetActive(false);

			control.EquipInfoPopupSet.CloseButton.Handler = new NItemInfoEquipment.Close();
			control.CashEquipInfoPopupSet.CloseButton.Handler = new NItemInfoEquipment.Close();
			control.ConsumableInfoPopup.CloseButton.Handler = new NItemInfoConsume.Close();
			control.EtcInfoPopup.CloseButton.Handler = new NItemInfoEtc.Close();
			control.PetPopupSet.CloseButton.Handler = new NItemInfoPet.Close();
			control.PetEquipPopup.CloseButton.Handler = new NItemInfoPetEquip.Close();

			// Every panel gets the same buy data, whichever panel the item turns out to use.
			Link(control.EquipInfoPopupSet.ItemShopCancelButton, control.EquipInfoPopupSet.ItemShopBuyButton);
			Link(control.CashEquipInfoPopupSet.ItemShopCancelButton, control.CashEquipInfoPopupSet.ItemShopBuyButton);
			Link(control.ConsumableInfoPopup.ItemShopCancelButton, control.ConsumableInfoPopup.ItemShopBuyButton);
			Link(control.EtcInfoPopup.ItemShopCancelButton, control.EtcInfoPopup.ItemShopBuyButton);
			Link(control.PetPopupSet.ItemShopCancelButton, control.PetPopupSet.ItemShopBuyButton);
			Link(control.PetEquipPopup.ItemShopCancelButton, control.PetEquipPopup.ItemShopBuyButton);

			Show();
		}

		private void Link(UIBase.NComponent.CUIButton cancel, UIBase.NComponent.CUIButton buy)
		{
			cancel.Handler = new NItemInfoEquipment.Cancel();
			buy.Handler = new NItemInfoEquipment.ItemShopBuy(flyweight, price, shopIndex, index, itemNo, stackCount, shopItemFlyweight);
		}
	}
}
