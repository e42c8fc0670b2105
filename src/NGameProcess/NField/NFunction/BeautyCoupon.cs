namespace NGameProcess.NField.NFunction
{
	using NGameProcess.NField.NFunction.NStrategy.NBeautyShop;
	using BeautyShopPopup = NGameObject.NObject.NField.NControl.BeautyShopPopup;
	using BeautyShopControl = NGameObject.NObject.NField.NControl.BeautyShop;

	/// <summary>
	/// A beauty shop change paid with a coupon item: the confirm popup, the change request that
	/// spends the coupon, and the popups shared with the beauty shop.
	/// </summary>
	public static class BeautyCoupon
	{
		/// <summary>
		/// Using the coupon item opens the beauty shop screen of the coupon's shop row. No NPC
		/// stands in it: the coupon pays, and its item handle is kept for the change request.
		/// </summary>
		public static void Open(Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight flyweight, ulong itemHandle)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.BeautyShop || null == flyweight)
				return;

			// Stored before the callback fires, like BeautyShop.Open.
			field.BeautyShop = NResource.NUI.Loader<BeautyShopControl>.Load(LoadComplete);
			field.BeautyShop.FocusNPC = null;
			field.BeautyShop.FocusBeautyShop = flyweight;
			field.BeautyShop.CouponItemHandle = itemHandle;
		}

		/// <summary>
		/// The shop screen of BeautyShop.LoadComplete without the NPC, its buttons on the coupon
		/// handlers and the cost shown as one coupon.
		/// </summary>
		private static void LoadComplete(BeautyShopControl objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.BeautyShop);

			var control = objectControl.Control;
			control.RestoreButton.Handler = new NHandler.NControl.NBeautyCoupon.Restore();
			control.CloseButton.Handler = new NHandler.NControl.NBeautyShop.Close();
			control.BuyButton.Handler = new NHandler.NControl.NBeautyCoupon.Apply();
			control.Enable(true);

			control.TitleDouble.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(objectControl.FocusBeautyShop.NameLanguage.Value), false);

			objectControl.DefaultDrawData = BeautyShop.CreateShownDrawData();
			objectControl.FocusDrawData = BeautyShop.CreateShownDrawData();
			objectControl.UserCreature = BeautyShop.CreateDummyPC(objectControl.FocusDrawData, control.PCAttachPoint.Sprite.transform, control.PCAttachPoint.Sprite);

			// No NPC: its spot and name stay empty; the shop row's talk lines are still shown.
			control.NpcAttachPoint.Disable();
			control.NpcName.SetText(string.Empty, false);

			var beautyShopFlyweight = (ClientLogic.Table.NFlyweight.NBeautyShop.BeautyShop.Flyweight)objectControl.FocusBeautyShop.pair;
			control.NpcTalk.SetText(BeautyShop.GetNpcTalk(beautyShopFlyweight.NpcTalk.Basic.Flyweight), false);
			control.Background.SetSprite(beautyShopFlyweight.Background.Value, false);

			// A coupon change always costs the one coupon item being used.
			control.BuyButton.SetState(false, true);
			control.Crystal.Disable();
			control.Coupon.Enable();
			Logic.NFeature.Item coupon;
			if (Logic.Static.Entity.User.Bag.ItemTree.TryGetValue(objectControl.CouponItemHandle, out coupon))
			{
				var item = (ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight)coupon.Base.Flyweight.pair;
				control.Coupon.SetSprite(item.IconName, true);
			}
			control.Cost.SetText("1", false);

			IType type = (IType)objectControl.FocusBeautyShop.Type.Value;
			type.Initialize();
			type.SetList(objectControl.FocusBeautyShop);
		}

		/// <summary>
		/// Applies the chosen look: asks to spend the coupon on it. A shop of fixed looks needs a
		/// selected entry; a random shop rolls at order 0.
		/// </summary>
		public static void Apply()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.BeautyShop)
				return;

			if (!field.BeautyShop.FocusBeautyShop.UseRandom.Value && null == field.BeautyShop.SelectItem)
			{
				var language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance;
				BeautyShop.OpenFailPopup(language.GetMessage("UI_BeautyShopPopup_FailPopup_Title_Fail"), language.GetMessage("UI_BeautyShopPopup_FailPopup_Description_NoneSelect"));
				return;
			}

			bool isMale = Logic.Static.Entity.User.Property.Player.Gender.Code.Value == "Male";
			OpenConfirmPopup(field.BeautyShop.FocusBeautyShop, isMale, true, field.BeautyShop.CouponItemHandle);
		}

		/// <summary>
		/// Asks to spend the coupon on the look selected in the shop.
		/// </summary>
		public static void OpenConfirmPopup(Logic.NTable.NFlyweight.NBeautyShop.BeautyShop.Flyweight flyweight, bool isMale, bool isFirstDecrementBagItemHandle, ulong itemHandle)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.BeautyShopPopup || null == field.BeautyShop)
				return;
			// A random shop has no selected entry: its change is asked at order 0.
			if (null == field.BeautyShop.SelectItem && !flyweight.UseRandom.Value)
				return;

			field.BeautyShopPopup = NResource.NUI.Loader<BeautyShopPopup>.Load(LoadCompleteConfirmPopup);
			field.BeautyShopPopup.FocusFlyweight = flyweight;
			field.BeautyShopPopup.SelectOrder = null != field.BeautyShop.SelectItem ? field.BeautyShop.SelectItem.DataOrder : 0;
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
