namespace NGameProcess.NField.NFunction.NTransactionSet.NBag
{
	using NGameObject.NControl.NTransactionSet;
	using NGameObject.NObject.NStatic.NBag;
	using NGameProcess.NField.NFunction.NResource.NUI;
	using static NGameObject.NControl.NItemPopup.Types;

	/// <summary>
	/// Bag beside a shop that sells for other money than the bag holds: the slots only show the
	/// items, and a pick opens the item popup to look at it. Each shop closes itself with the bag.
	/// </summary>
	public abstract class ViewBag : IBag
	{
		public UnityEngine.Vector2 Position
		{
			get { return NGameObject.NControl.NTransactionSet.Bag.DEFAULT_POSITION; }
		}

		public abstract void Close();

		public virtual void SetSlot(BagSlot slot, Logic.NFeature.Item item)
		{
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFly = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			int count = Logic.NFeature.Item.GetStackCount(item);
			slot.ItemCount.SetText(count == 1 ? string.Empty : count.ToString());
			slot.ItemIcon.SetSpriteCustomSize(itemFly.IconName, 2);

			if (itemFly.Equip.Null || itemFly.Equip.Grade == null)
			{
				slot.Grade.Disable();
			}
			else
			{
				slot.Grade.Enable();
				slot.Grade.SetSprite(itemFly.Equip.Grade.IconName.Value);
			}

			Place place = NGameObject.NObject.Static.Instance.Global.Bag.Search(item.Base.Flyweight.Package.Place.Flyweight);
			slot.NewFlag.SetActive(place.TotalPackage.DicItem[(uint)slot.Item.Index].IsNew);
			slot.SelectMark.SetActive(false);
			slot.ImpossibleMarkBlack.SetActive(false);
			slot.ImpossibleMarkRed.SetActive(false);

			Common.SetUpgradeInfo(slot, item);
			Common.SetAbilityCompareInfo(slot, item);
			Common.SetLabelInfo(slot, item);
			Common.SetExpiredInfo(slot, item);
		}

		/// <summary>
		/// Items of the other packages of the place show only their count and icon, marked red.
		/// </summary>
		public void SetVirtualSlot(BagSlot slot, Logic.NFeature.Item item)
		{
			slot.Clear();
			ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFly = item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;

			int count = Logic.NFeature.Item.GetStackCount(item);
			slot.ItemCount.SetText(count == 1 ? string.Empty : count.ToString());
			slot.ItemIcon.SetSpriteCustomSize(itemFly.IconName, 2);
			slot.ImpossibleMarkRed.SetActive(true);
		}

		public virtual void SelectSlot(BagSlot BagSlot, Logic.NFeature.Item item)
		{
			if (null == item)
			{
				return;
			}

			NGameObject.NControl.NItemPopup.NData.OpenPopupData openData = new NGameObject.NControl.NItemPopup.NData.OpenPopupData();
			openData.BaseOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(ContentsType.SuitBag_Bag, ButtonType.Multi_ItemPopupClose);
			openData.CompareOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(ContentsType.None, ButtonType.Compare);
			openData.ItemFeature = item;
			openData.ItemFlyweight = item.Base.Flyweight;
			NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(openData);
		}

		/// <summary>
		/// Opening a tab clears that package's new flags and the tab's new mark.
		/// </summary>
		public void SelectTab(NGameObject.NControl.NTransactionSet.Bag.ETab tab)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Logic.NTable.NFlyweight.NItem.Package.Flyweight flyweight = Logic.NTable.NFlyweight.NItem.Package.Static.Instance.Container.SearchCode(field.Bag.SelectedBagTabCode);
			NGameProcess.NStatic.Bag.DisableNewFlag(flyweight.Index.Value);

			NGameObject.NControl.NTransactionSet.NBag.Tab tabButton = field.Bag.Control.bag.Tab.arrObj[(int)tab].GetComponent<NGameObject.NControl.NTransactionSet.NBag.Tab>();
			tabButton.NewMark.SetActive(false);
		}

		/// <summary>
		/// The bag is taken off the shop before both are unloaded, so it is not destroyed with
		/// the shop's objects.
		/// </summary>
		protected static void UnloadWithBag<T>(T shop) where T : NGameObject.NObject.AObjectControl, new()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			shop.GetControl().Disable();
			field.Bag.Control.transform.parent = null;
			Loader<T>.Unload(shop);
			Loader<NGameObject.NObject.NField.NControl.Bag>.Unload(field.Bag);
			field.Bag = null;
		}
	}
}
