namespace NGameProcess.NField.NFunction
{
	using NGameProcess.NField.NFunction.NStrategy.NBeautyShop;
	using BeautyShopPopup = NGameObject.NObject.NField.NControl.BeautyShopPopup;

	/// <summary>
	/// A beauty shop change paid with a coupon item: the confirm popup, the change request that
	/// spends the coupon, and the popups shared with the beauty shop.
	/// </summary>
	public static class BeautyCoupon
	{
		/// <summary>
		/// Asks to spend the coupon on the look selected in the shop.
		/// </summary>
		public static void OpenConfirmPopup(Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight flyweight, bool isMale, bool isFirstDecrementBagItemHandle, ulong itemHandle)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.BeautyShopPopup || null == field.BeautyShop || null == field.BeautyShop.SelectItem)
				return;

			field.BeautyShopPopup = NResource.NUI.Loader<BeautyShopPopup>.Load(LoadCompleteConfirmPopup);
			field.BeautyShopPopup.FocusFlyweight = flyweight;
			field.BeautyShopPopup.SelectOrder = field.BeautyShop.SelectItem.DataOrder;
			field.BeautyShopPopup.IsMale = isMale;
			field.BeautyShopPopup.IsFirstDecrementBagItemHandle = isFirstDecrementBagItemHandle;
			field.BeautyShopPopup.CouponItemHandle = itemHandle;
		}

		private static void LoadCompleteConfirmPopup(BeautyShopPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.BeautyShopPopup);

			var control = objectControl.Control;
			control.Initialize();

			IType type = (IType)objectControl.FocusFlyweight.Type.Value;
			string form = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("UI_BeautyShopPopup_ConfirmPopup_Description");
			control.CouponConfirmPopup.Description.SetText(string.Format(form, type.GetLabel(objectControl.FocusFlyweight)), false);

			control.CouponConfirmPopup.BuyButton.Handler = new NHandler.NControl.NBeautyShopPopup.NCouponConfirmPopup.Buy();
			control.CouponConfirmPopup.CancelButton.Handler = new NHandler.NControl.NBeautyShopPopup.NCouponConfirmPopup.Cancel();
			NGameObject.NControl.StackBackButton.Push(control.CouponConfirmPopup.CancelButton);

			control.CouponConfirmPopup.gameObject.SetActive(true);
			control.Enable(true);
		}

		/// <summary>
		/// Sends the change with the coupon item to spend.
		/// </summary>
		public static void Send()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			BeautyShopPopup popup = field.BeautyShopPopup;
			if (null == popup || null == popup.FocusFlyweight)
				return;

			Logic.NPerform.NGame.NUser.QA_CustomizeShape.Send((ushort)popup.FocusFlyweight.Expiration.Index.Value, (ushort)popup.SelectOrder,
				popup.IsMale, popup.IsFirstDecrementBagItemHandle, popup.CouponItemHandle, popup.FocusDateTime);
		}

		/// <summary>
		/// The preview goes back to the look the player came in with.
		/// </summary>
		public static void Restore()
		{
			BeautyShop.Restore();
		}

		public static void ClosePopup()
		{
			BeautyShop.ClosePopup();
		}

		public static void OpenSuccessPopup()
		{
			BeautyShop.OpenSuccessPopup();
		}
	}
}
