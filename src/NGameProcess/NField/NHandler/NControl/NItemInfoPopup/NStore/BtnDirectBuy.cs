/*
 * On release, this handler opens the direct-buy item selection popup for one crystal shop entry.
 * If a pending UI message key is set, it shows that message instead. Before opening, it clears and
 * unloads the item info popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoPopup.NStore
{
	using Logic.NTable.NFlyweight.NItem;
	using Logic.NTable.NDynamic;
	using CristalShop = Logic.NTable.NDynamic.CristalShop;
	using NBase;
	using NBase.NObject;
	using NGameObject;
	using NGameObject.NControl;
	using NGameObject.NObject;
	using NGameObject.NObject.NField;
	using NGameProcess.NField.NFunction.NResource.NUI;
	using NGameProcess.NField.NFunction.NStore.NPopup;
	using UIBase;
	using UnityEngine;

	public class BtnDirectBuy : IHandler
	{
		/// <summary>
		/// Index used to look up the shop entry in the CristalShop container when the button is
		/// released.
		/// </summary>
		private int cristalShopIndex;

		public BtnDirectBuy(int cristalShopIndex)
		{
			this.cristalShopIndex = cristalShopIndex;
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			// A non-empty Temp.Key is shown as a system message, and the purchase is abandoned.
			string str = (string)UIBase.NComponent.Static.Instance.Temp.Key;
			if (!string.IsNullOrEmpty(str))
			{
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(str);
				return;
			}
			Field field = NGameObject.NObject.Static.Instance.Field;
			CristalShop cristalShop = Logic.NTable.NDynamic.Static.Instance.CristalShopContainer.Search(cristalShopIndex);
			Item.BinaryFlyweight itemFlyweight = cristalShop.ItemFlyweight;
			// FocusItem is cleared before the unload, and the reference is nulled after it, so
			// nothing reaches the unloaded popup.
			field.ItemInfoPopup.FocusItem = null;
			Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
			field.ItemInfoPopup = null;
			NGameObject.NControl.Store control = NGameObject.NObject.Static.Instance.Field.Store.Control;
			// The popup receives the whole shop entry, not only the item flyweight read above.
			NGameProcess.NField.NFunction.NStore.NPopup.Common.ShowPopupItemSelectDirectBuy(cristalShop);
		}
	}
}
