namespace NGameProcess.NField.NFunction
{
	using JewelDeck = Logic.NFeature.NProperty.JewelDeck;
	using JewelSlot = NGameObject.NControl.NSelectUser.JewelSlot;

	/// <summary>
	/// The jewel deck in the suit window: pages of slots that open by level, and the popups to
	/// set, swap and take off a jewel. The slot tapped is the jewel group's FocusSlot.
	/// </summary>
	public static class Jewel
	{
		private static NGameObject.NControl.NTransactionSet.Jewel GetJewelGroup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.Suit || null == field.Suit.Control)
				return null;
			return field.Suit.Control.suit.JewelGroup;
		}

		// Slot 0 opens at the first level limit, 1 at the second, 2 at the third.
		private static int OpenLevel(int slotIndex)
		{
			var jewel = Logic.NConfig.Static.NLogic.Jewel;
			if (1 == slotIndex)
				return jewel.OpenLvSlot2;
			if (2 == slotIndex)
				return jewel.OpenLvSlot3;
			return jewel.OpenLvSlot1;
		}

		/// <summary>
		/// Draws the slots of a deck page for a character of the level: locked below the slot's
		/// level, on with a jewel, off without.
		/// </summary>
		public static void ResetJewelDeckSlot(NGameObject.NControl.NSelectUser.JewelInfo jewelInfo, JewelDeck.Page page, int level)
		{
			for (int i = 0; i < jewelInfo.Slot.Length; ++i)
			{
				JewelDeck.Slot slot = (null == page) ? null : page.GetSlot(i);
				ShowSlot(jewelInfo.Slot[i], level < OpenLevel(i), null != slot && null != slot.item);
			}
		}

		private static void ShowSlot(JewelSlot slot, bool locked, bool filled)
		{
			slot.Lock.SetActive(locked);
			slot.On.SetActive(false == locked && filled);
			slot.Off.SetActive(false == locked && false == filled);
		}

		/// <summary>
		/// Shows the player's deck page (the focused one when none is given); the page arrows
		/// show only where there is a page to go to.
		/// </summary>
		public static void ResetJewelDeckPage(int page = -1)
		{
			var jewelGroup = GetJewelGroup();
			if (null == jewelGroup)
				return;

			if (0 > page)
				page = jewelGroup.FocusPage;
			jewelGroup.FocusPage = page;

			JewelDeck deck = Logic.Static.Entity.User.JewelDeck;
			JewelDeck.Page deckPage;
			deck.PageTree.TryGetValue((ushort)page, out deckPage);
			ResetJewelDeckSlot(jewelGroup.JewelInfo, deckPage, Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value);

			jewelGroup.MovePage_Left.gameObject.SetActive(deck.PageTree.ContainsKey((ushort)(page - 1)) && 0 < page);
			jewelGroup.MovePage_Right.gameObject.SetActive(deck.PageTree.ContainsKey((ushort)(page + 1)));
		}

		/// <summary>
		/// The focused jewel of the item info popup waits for a slot: the open slots take it.
		/// </summary>
		public static void OpenJewelAttach()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			var jewelGroup = GetJewelGroup();
			if (null != field.JewelAttach || null == jewelGroup)
				return;

			field.JewelAttach = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.JewelAttach>.Load(LoadCompleteJewelAttach);
		}

		private static void LoadCompleteJewelAttach(NGameObject.NObject.NField.NControl.JewelAttach objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.JewelAttach);

			var jewelGroup = GetJewelGroup();
			if (null == jewelGroup)
				return;

			// Every unlocked slot, filled or not, takes the jewel; a filled one asks to swap.
			for (int i = 0; i < jewelGroup.JewelInfo.Slot.Length; ++i)
			{
				JewelSlot slot = jewelGroup.JewelInfo.Slot[i];
				slot.EffectStroke.gameObject.SetActive(false == slot.Lock.activeSelf);
				foreach (UIBase.NComponent.CUIButton button in new[] { slot.btn_On, slot.btn_Off })
				{
					button.Handler = new NHandler.NControl.NTransactionSetJewel.JewelAttach();
					button.SetReturnKey(i);
				}
			}
			objectControl.Control.Enable(false);
		}

		/// <summary>
		/// The slots go back to taking jewels off.
		/// </summary>
		public static void CloseJewelAttach()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			var jewelGroup = GetJewelGroup();
			if (null != jewelGroup)
			{
				for (int i = 0; i < jewelGroup.JewelInfo.Slot.Length; ++i)
				{
					JewelSlot slot = jewelGroup.JewelInfo.Slot[i];
					slot.EffectStroke.gameObject.SetActive(false);
					slot.btn_On.Handler = new NHandler.NControl.NTransactionSetJewel.JewelDetach();
					slot.btn_On.SetReturnKey(i);
					slot.btn_Off.Handler = null;
				}
			}

			if (null == field.JewelAttach)
				return;
			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.JewelAttach>.Unload(field.JewelAttach);
			field.JewelAttach = null;
		}

		/// <summary>
		/// Asks to swap the jewel in the focused slot for the one of the item info popup.
		/// </summary>
		public static void OpenJewelChangePopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			var jewelGroup = GetJewelGroup();
			if (null != field.JewelChangePopup || null == jewelGroup || null == field.ItemInfoPopup)
				return;

			JewelDeck.Slot slot = Logic.Static.Entity.User.JewelDeck.GetSlot((byte)jewelGroup.FocusPage, (byte)jewelGroup.FocusSlot);
			if (null == slot)
				return;

			field.JewelChangePopup = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.JewelChangePopup>.Load(LoadCompleteJewelChangePopup);
			field.JewelChangePopup.beforeItem = slot.item;
			field.JewelChangePopup.afterItem = field.ItemInfoPopup.FocusItem;
		}

		private static void LoadCompleteJewelChangePopup(NGameObject.NObject.NField.NControl.JewelChangePopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.JewelChangePopup);

			objectControl.Control.jewelChange.CancleButton.Handler = new NHandler.NControl.NTransactionSetJewel.JewelChangeCancle();
			objectControl.Control.Enable(true);
		}

		public static void CloseJewelChangePopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.JewelChangePopup)
				return;

			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.JewelChangePopup>.Unload(field.JewelChangePopup);
			field.JewelChangePopup = null;
		}

		/// <summary>
		/// Asks to take the jewel of the focused slot back to the bag.
		/// </summary>
		public static void OpenJewelDetachPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.JewelDetach || null == GetJewelGroup())
				return;

			field.JewelDetach = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.JewelDetach>.Load(LoadCompleteJewelDetach);
		}

		private static void LoadCompleteJewelDetach(NGameObject.NObject.NField.NControl.JewelDetach objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.JewelDetach);

			var jewelGroup = GetJewelGroup();
			JewelDeck.Slot slot = Logic.Static.Entity.User.JewelDeck.GetSlot((byte)jewelGroup.FocusPage, (byte)jewelGroup.FocusSlot);
			NGameObject.NControl.JewelDetach control = objectControl.Control;
			if (null != slot && null != slot.item)
			{
				var itemFlyweight = slot.item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				control.ItemName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Language));
				control.ItemIcon.SetSpriteCustomSize(itemFlyweight.IconName, 2);
				control.Price.SetText(slot.item.Base.Flyweight.Jewel.DetachCost.ToString());
			}
			control.Btn_Confirm.Handler = new NHandler.NControl.NTransactionSetJewel.JewelDetachConfirm();
			control.Btn_Cancel.Handler = new NHandler.NControl.NTransactionSetJewel.JewelDetachCancle();
			control.Btn_Close.Handler = new NHandler.NControl.NTransactionSetJewel.JewelDetachCancle();
			control.Enable(true);
		}

		public static void CloseJewelDetachPopup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.JewelDetach)
				return;

			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.JewelDetach>.Unload(field.JewelDetach);
			field.JewelDetach = null;
		}
	}
}
