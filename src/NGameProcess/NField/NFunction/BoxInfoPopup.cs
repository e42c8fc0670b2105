/*
 * Drives the box info popup that the field holds, reading it anew on every call. The popup's
 * focused item is the box being opened, and its ChoiceTree holds the picks made on the choice
 * page. The choice page builds one row per package entry, and each row's check handler is keyed by
 * that row's order. UpdateDescription and UpdateButton read the picks again to refresh the count
 * text and the use button. IsEnoughSpace feeds the confirm and fail pages the slot counts their
 * texts show. Every member except Close expects the popup to be open, since Popup is null
 * otherwise.
 */
namespace NGameProcess.NField.NFunction
{
	using ClientLogic.Table.NFlyweight.NLanguage;
	using NGameProcess.NField.NHandler.NControl.NBoxInfoPopup;
	using PackageItem = Logic.NTable.NFlyweight.NItem.PackageItems.Flyweight.Item;

	/// <summary>
	/// The box info popup of the focused box item: its info page, the choice page of a choice
	/// box, and the confirm, fail and choice confirm steps of opening it.
	/// </summary>
	public static class BoxInfoPopup
	{
		/// <summary>
		/// Null once Close has run, so any member that reads it through Popup throws if the popup
		/// is closed.
		/// </summary>
		private static NGameObject.NObject.NField.NControl.BoxInfoPopup Popup
		{
			get { return NGameObject.NObject.Static.Instance.Field.BoxInfoPopup; }
		}

		public static Logic.NFeature.Item GetTargetItem()
		{
			return Popup.FocusItem;
		}

		/// <summary>
		/// needSpaceSize: bag slots the box (or its picks) takes; restSpaceSize: free bag slots.
		/// </summary>
		public static bool IsEnoughSpace(out int needSpaceSize, out int restSpaceSize)
		{
			int lackSpaceSize;
			// The needed slot count and the verdict both come from the shared box check, which
			// counts the current picks. The free count is worked out here: a bag of size 50
			// holding 47 counted items leaves 3.
			bool enough = NItemPopup.NInnerPopupSet.NDraw.NCommon.Common.IsUseBox_EnoughBagSpace(GetTargetItem(), Popup.ChoiceTree, out needSpaceSize, out lackSpaceSize);
			Logic.NFeature.NProperty.Bag bag = Logic.Static.Entity.User.Bag;
			restSpaceSize = bag.Size - bag.NumerableItemCount;
			return enough;
		}

		/// <summary>
		/// Closes the popup with every page it opened.
		/// </summary>
		public static void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.BoxInfoPopup)
				return;

			// Drops the picks held on the popup object before it is unloaded. Nulling the field
			// afterwards makes the next Close return early.
			field.BoxInfoPopup.ChoiceTree.Clear();
			NResource.NUI.Loader<NGameObject.NObject.NField.NControl.BoxInfoPopup>.Unload(field.BoxInfoPopup);
			field.BoxInfoPopup = null;
		}

		public static void OpenDropPopup()
		{
			Logic.NFeature.Item item = GetTargetItem();
			// A plain base info page with no contents or buttons, built from the focused item and
			// its table flyweight.
			var info = new NGameObject.NControl.NItemPopup.NData.Info(
				NGameObject.NControl.NItemPopup.Types.InfoType.Base,
				NGameObject.NControl.NItemPopup.Types.ContentsType.None,
				NGameObject.NControl.NItemPopup.Types.ButtonType.None,
				new NGameObject.NControl.NItemPopup.NData.ContentsData(),
				item,
				item.Base.Flyweight);
			NItemPopup.NInnerPopupSet.Static.Instance.Open(NGameObject.NControl.NItemPopup.Types.InnerPopupType.ItemPopupDropPopup, info);
		}

		/// <summary>
		/// Shows a package entry in the item popup, with its period and upgrade level.
		/// </summary>
		public static void OpenItemInfoPopup(PackageItem item)
		{
			var contentsData = new NGameObject.NControl.NItemPopup.NData.ContentsData();
			contentsData.Period = new NGameObject.NControl.NItemPopup.NData.ContentsData.PeriodData(item.PeriodCode.Flyweight);
			contentsData.Upgrade = new NGameObject.NControl.NItemPopup.NData.ContentsData.UpgradeData(item.UpgradeLevel.Value);

			var openPopupData = new NGameObject.NControl.NItemPopup.NData.OpenPopupData();
			openPopupData.BaseOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(
				NGameObject.NControl.NItemPopup.Types.ContentsType.None,
				NGameObject.NControl.NItemPopup.Types.ButtonType.Multi_ItemPopupClose,
				contentsData,
				true);
			// Without a compare page or an item instance, the popup is drawn only from the package
			// entry's table flyweight.
			openPopupData.CompareOpenType = null;
			openPopupData.ItemFeature = null;
			openPopupData.ItemFlyweight = item.ItemCode;
			NItemPopup.ItemPopup.Open(openPopupData);
		}

		public static class InfoPopup
		{
			public static void Enable()
			{
				Popup.Control.InfoPopup.gameObject.SetActive(true);
			}

			public static void Disable()
			{
				Popup.Control.InfoPopup.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// One row per package entry in table order, so a row's index is the order of its pick.
		/// </summary>
		public static class ChoicePopup
		{
			public static void Enable()
			{
				NGameObject.NControl.NBoxInfoPopup.ChoicePopup control = Popup.Control.ChoicePopup;
				control.gameObject.SetActive(true);
				control.BtnClose.Handler = new ChoicePopupClose();
				control.BtnUse.Handler = new ChoicePopupUse();
				// Rows are rebuilt from scratch on each Enable, so old rows and their handlers do
				// not pile up.
				control.ItemList.RemoveAll();

				// The row's position in the table becomes the key of its pick in ChoiceTree and is
				// passed to the row's check handler.
				byte order = 0;
				foreach (PackageItem eachItem in GetTargetItem().Base.Flyweight.Box.PackageItems.Items)
				{
					var row = control.ItemList.Add(new UIBase.NComponent.NList.ListItem()) as NGameObject.NControl.NBoxInfoPopup.ChoiceListItem;
					var clientFlyweight = eachItem.ItemCode.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
					row.Common.Icon.SetSpriteCustomSize(clientFlyweight.IconName, 2.0f);
					row.Common.TextName.SetText(Language.Static.Instance.GetMessage(clientFlyweight.Language), false);
					row.Common.TextCount.SetText(eachItem.StackCount.Value.ToString(), false);
					row.Common.BtnDetail.Handler = new ChoicePopupItemDetail(eachItem);
					// The check state is read back from ChoiceTree, so reopening the page shows
					// the picks already made.
					row.BtnCheck.SetState(Popup.ChoiceTree.ContainsKey(order), true);
					row.BtnCheck.Handler = new ChoicePopupItemCheck(order, eachItem.ItemCode.Index);
					order++;
				}

				// Both refreshes run after the rows exist so that the text and the use button
				// match the restored picks.
				UpdateDescription();
				UpdateButton();
			}

			public static void Disable()
			{
				Popup.Control.ChoicePopup.gameObject.SetActive(false);
			}

			public static void UpdateDescription()
			{
				int maxCount = GetTargetItem().Base.Flyweight.Box.ChoiceCount;
				string format = Language.Static.Instance.GetMessage("BoxInfoPopup_ChoicePopup_Desc");
				// The arguments are the pick limit, the picks made and the limit again: a box
				// allowing 3 picks with 1 made fills in 3, 1 and 3.
				Popup.Control.ChoicePopup.TextDescription.SetText(string.Format(format, maxCount, Popup.ChoiceTree.Count, maxCount), false);
			}

			public static void UpdateButton()
			{
				bool condition = IsUseCondition();
				Popup.Control.ChoicePopup.BtnUse.SetState(condition, true);
			}

			/// <summary>
			/// Every pick the box allows has been made.
			/// </summary>
			public static bool IsUseCondition()
			{
				// With a ChoiceCount of 3, the use button unlocks at the third pick and stays
				// unlocked if more are held.
				return GetTargetItem().Base.Flyweight.Box.ChoiceCount <= Popup.ChoiceTree.Count;
			}
		}

		public static class ConfirmPopup
		{
			public static void Enable(int needSpaceSize)
			{
				NGameObject.NControl.NBoxInfoPopup.ConfirmPopup control = Popup.Control.ConfirmPopup;
				control.gameObject.SetActive(true);
				string format = Language.Static.Instance.GetMessage("BoxInfoPopup_ConfirmPopup_Desc");
				// The slot count comes from IsEnoughSpace's needSpaceSize.
				control.TextDescription.SetText(string.Format(format, needSpaceSize), false);
				control.BtnCancel.Handler = new ConfirmPopupCancel();
				control.BtnConfirm.Handler = new ConfirmPopupConfirm();
			}

			public static void Disable()
			{
				Popup.Control.ConfirmPopup.gameObject.SetActive(false);
			}
		}

		public static class FailPopup
		{
			public static void Enable(int restSpaceSize)
			{
				NGameObject.NControl.NBoxInfoPopup.FailPopup control = Popup.Control.FailPopup;
				control.gameObject.SetActive(true);
				string format = Language.Static.Instance.GetMessage("BoxInfoPopup_FailPopup_Desc");
				// The free slot count comes from IsEnoughSpace's restSpaceSize.
				control.TextDescription.SetText(string.Format(format, restSpaceSize), false);
				control.BtnConfirm.Handler = new FailPopupConfirm();
			}
		}

		public static class ChoiceConfirmPopup
		{
			public static void Enable()
			{
				NGameObject.NControl.NBoxInfoPopup.ChoiceConfirmPopup control = Popup.Control.ChoiceConfirmPopup;
				control.gameObject.SetActive(true);
				control.BtnCancel.Handler = new ChoiceConfirmPopupCancel();
				control.BtnConfirm.Handler = new ChoiceConfirmPopupConfirm();
			}

			public static void Disable()
			{
				Popup.Control.ChoiceConfirmPopup.gameObject.SetActive(false);
			}
		}
	}
}
