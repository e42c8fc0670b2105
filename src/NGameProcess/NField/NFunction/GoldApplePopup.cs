/*
 * Drives the gold apple popup as one loaded object with four views: the main view, the confirm
 * view and the one-draw and ten-draw result views. Open loads it and stores the shop values, and
 * LoadComplete wires every button and shows the main view. Show is the only switch between views,
 * and it records the view in currentType. Purchase and Repurchase check the held cash and coupons
 * before sending the buy request, and ShowResult fills a result view from the drawn table rows.
 */
namespace NGameProcess.NField.NFunction
{
	using PopupType = NGameObject.NControl.GoldApplePopup.Type;

	/// <summary>
	/// The gold apple of the crystal shop: the main view, the confirm step and the purchase, paid
	/// with the coupons when enough are held, else with cash.
	/// </summary>
	public static class GoldApplePopup
	{
		/// <summary>
		/// Does nothing while a popup is held, so a second Open keeps the first popup's values.
		/// </summary>
		public static void Open(int shopIndex, int count, int price, bool buyCash, bool buyCoupon, int couponCount)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.GoldApplePopup)
				return;

			// The values are set on the object that Load returns. The assert in LoadComplete
			// expects the callback to come after this object has been stored on the field.
			field.GoldApplePopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GoldApplePopup>.Load(LoadComplete);
			field.GoldApplePopup.shopIndex = shopIndex;
			field.GoldApplePopup.count = count;
			field.GoldApplePopup.price = price;
			field.GoldApplePopup.buyCash = buyCash;
			field.GoldApplePopup.buyCoupon = buyCoupon;
			field.GoldApplePopup.couponCount = couponCount;
		}

		private static void LoadComplete(NGameObject.NObject.NField.NControl.GoldApplePopup objectControl)
		{
			Swift.Infra.Trace.Assert(objectControl == NGameObject.NObject.Static.Instance.Field.GoldApplePopup);
			NGameObject.NControl.GoldApplePopup control = objectControl.Control;
			// Every view's close button gets its own Close handler. Both result views share
			// Repurchase, so buying again never passes through the main view.
			control.GoldAppleMainPopup.BtnClose.Handler = new NHandler.NControl.NGoldApple.Close();
			control.GoldAppleMainPopup.BtnRateInfo.Handler = new NHandler.NControl.NGoldApple.RateInfo();
			control.GoldAppleMainPopup.BtnConfirm.Handler = new NHandler.NControl.NGoldApple.Confirm();
			control.GoldAppleConfirmPopup.BtnClose.Handler = new NHandler.NControl.NGoldApple.Close();
			control.GoldAppleConfirmPopup.BtnPurchase.Handler = new NHandler.NControl.NGoldApple.Purchase();
			control.GoldAppleOneResultPopup.BtnClose.Handler = new NHandler.NControl.NGoldApple.Close();
			control.GoldAppleOneResultPopup.BtnRepurchase.Handler = new NHandler.NControl.NGoldApple.Repurchase();
			control.GoldAppleTenResultPopup.BtnClose.Handler = new NHandler.NControl.NGoldApple.Close();
			control.GoldAppleTenResultPopup.BtnRepurchase.Handler = new NHandler.NControl.NGoldApple.Repurchase();
			Show(PopupType.MainPopup);
			objectControl.Control.Enable(true);
		}

		private static void Show(PopupType type)
		{
			// currentType is set before PopupEnable, and ShowResult reads it back right after
			// calling Show.
			NGameObject.NObject.NField.NControl.GoldApplePopup popup = NGameObject.NObject.Static.Instance.Field.GoldApplePopup;
			popup.currentType = type;
			popup.Control.PopupEnable(type);
		}

		/// <summary>
		/// The result view of the drawn rows (GoldAppleItem indexes): one draw shows its item, more
		/// the list of theirs, each with its count and its item's info button.
		/// </summary>
		public static void ShowResult(System.Collections.Generic.List<int> indexList)
		{
			NGameObject.NObject.NField.NControl.GoldApplePopup popup = NGameObject.NObject.Static.Instance.Field.GoldApplePopup;
			var names = new System.Collections.Generic.List<string>();
			var infos = new System.Collections.Generic.List<NHandler.NControl.NGoldApple.ItemInfo>();
			foreach (int index in indexList)
			{
				// Each index is a gold apple table row. Its item code finds the item, and the
				// item's pair gives the language key for the name, so a row with count 3 shows as
				// its name followed by " x3".
				var row = Logic.NTable.NFlyweight.NGoldApple.Item.Static.Instance.Container.SearchIndex(index);
				var item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(row.ItemCode.Value);
				var clientItem = item.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				names.Add(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(clientItem.Language) + " x" + row.ItemCount.Value);
				infos.Add(new NHandler.NControl.NGoldApple.ItemInfo(row, item));
			}
			// Exactly one index picks the one-draw view, and any other count picks the ten-draw
			// view. An empty list therefore shows the ten-draw view with empty text and no buttons
			// set.
			Show((1 == indexList.Count) ? PopupType.OneResultPopup : PopupType.TenResultPopup);
			if (PopupType.OneResultPopup == popup.currentType)
			{
				popup.Control.GoldAppleOneResultPopup.TextItem.SetText(names[0]);
				popup.Control.GoldAppleOneResultPopup.BtnItemInfo.Handler = infos[0];
				return;
			}
			popup.Control.GoldAppleTenResultPopup.TextItems.SetText(string.Join(", ", names));
			// Each drawn row needs its own info button, so the list must not be longer than
			// BtnItemInfo.
			for (int i = 0; i < infos.Count; i++)
				popup.Control.GoldAppleTenResultPopup.BtnItemInfo[i].Handler = infos[i];
		}

		public static void SetConfirmPopup()
		{
			Show(PopupType.ConfirmPopup);
		}

		/// <summary>
		/// Buys the apples of the popup; the coupons pay when enough are held.
		/// </summary>
		public static void Purchase()
		{
			NGameObject.NObject.NField.NControl.GoldApplePopup popup = NGameObject.NObject.Static.Instance.Field.GoldApplePopup;
			// Both flags are worked out again from the current account cash and bag coupons, so
			// values passed to Open are replaced here. Only shopIndex and buyCoupon go into the
			// request. This method reads the popup without a null check, so it needs an open
			// popup.
			popup.buyCash = Logic.Static.Entity.Account.Cash >= popup.price;
			popup.buyCoupon = CouponStackCount() >= popup.couponCount;
			Logic.NPerform.NGame.NItem.QA_BuyGoldApple.Send(popup.shopIndex, popup.buyCoupon);
		}

		/// <summary>
		/// Buys the same again from a result view, when cash or coupons still cover it.
		/// </summary>
		public static void Repurchase()
		{
			NGameObject.NObject.NField.NControl.GoldApplePopup popup = NGameObject.NObject.Static.Instance.Field.GoldApplePopup;
			if (null == popup)
				return;

			// Stops only when neither means is enough. For example, with price 300, cash 100,
			// couponCount 10 and 4 coupons, the not-enough popup opens; with 12 coupons the
			// purchase goes ahead, paid with coupons.
			if (Logic.Static.Entity.Account.Cash < popup.price && CouponStackCount() < popup.couponCount)
			{
				NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.Open(NGameObject.NObject.NField.NControl.CristalNotEnoughPopup.OpenType.None, true);
				return;
			}
			Purchase();
		}

		// The coupons of the configured coupon item held in the bag.
		private static int CouponStackCount()
		{
			// The coupon item is found by the configured index. A missing item or an item absent
			// from the bag's SortTree gives 0.
			var item = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(Logic.NConfig.Static.NLogic.GoldApple.CouponIndex);
			Logic.NFeature.NProperty.Bag.Sort sort;
			return (null != item && Logic.Static.Entity.User.Bag.SortTree.TryGetValue(item, out sort)) ? sort.StackCount : 0;
		}

		public static void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.GoldApplePopup)
				return;

			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GoldApplePopup>.Unload(field.GoldApplePopup);
			// Clearing the field after Unload lets the next Open load a new popup.
			field.GoldApplePopup = null;
		}
	}
}
