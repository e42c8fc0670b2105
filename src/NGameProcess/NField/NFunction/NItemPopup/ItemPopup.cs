using System.Collections.Generic;
using NGameObject.NControl.NItemPopup;
using NGameObject.NControl.NItemPopup.NData;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NFunction.NItemPopup
{
	/// <summary>
	/// The item popup: the item on the base side, and beside it the equipped item it is compared
	/// with. Field.ItemPopup holds it; null means it is closed.
	/// </summary>
	public static class ItemPopup
	{
		// The parts of a popup that draw themselves for the popup types they serve.
		private static readonly List<IDraw> popupSetDrawList = new List<IDraw>
		{
			new NPopupSet.NDraw.Label(),
			new NPopupSet.NDraw.MainOptionLabel(),
			new NPopupSet.NDraw.JewelOptionLabel(),
			new NPopupSet.NDraw.Potential(),
		};

		private static readonly List<IDraw> contentsSetDrawList = new List<IDraw>
		{
			new NContentsSet.NDraw.AbilityList_A_Type(),
			new NContentsSet.NDraw.ChangeSuitTab(),
		};

		/// <summary>
		/// Opens the popup for the item; an open one is replaced.
		/// </summary>
		public static void Open(OpenPopupData openPopupData)
		{
			Close();

			PopupData popupData = new PopupData();
			popupData.Background = openPopupData.BaseOpenType.BackgroundEnable;
			popupData.BaseInfo = CreateInfo(Types.InfoType.Base, openPopupData.BaseOpenType, openPopupData.ItemFeature, openPopupData.ItemFlyweight);

			// An equipment of the same parts the player wears is shown beside it, unless it is
			// the very item.
			Logic.NFeature.Item equipped = null;
			if (null != openPopupData.CompareOpenType)
				equipped = SearchEquipped(openPopupData.ItemFlyweight, openPopupData.ItemFeature);
			if (null != equipped)
				popupData.CompareInfo = CreateInfo(Types.InfoType.Compare, openPopupData.CompareOpenType, equipped, equipped.Base.Flyweight);

			Show(popupData);
		}

		/// <summary>
		/// Shows the item (or only its kind) on the compare side of the open popup, or alone when
		/// no popup is open.
		/// </summary>
		public static void DirectCompareOpen(Logic.NFeature.Item item, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, Types.ContentsType contentsType, Types.ButtonType buttonType, ContentsData contentsData)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			OpenPopupData.OpenType openType = new OpenPopupData.OpenType(contentsType, buttonType, contentsData);
			if (null == field.ItemPopup || null == field.ItemPopup.PopupData)
			{
				PopupData popupData = new PopupData();
				popupData.Background = true;
				popupData.BaseInfo = CreateInfo(Types.InfoType.Base, openType, item, itemFlyweight);
				Show(popupData);
				return;
			}

			field.ItemPopup.PopupData.CompareInfo = CreateInfo(Types.InfoType.Compare, openType, item, itemFlyweight);
			if (null != field.ItemPopup.Control)
				Refresh(field.ItemPopup);
		}

		/// <summary>
		/// Draws both sides again from the popup's data.
		/// </summary>
		public static void Refresh(NGameObject.NObject.NField.NControl.ItemPopup objectControl)
		{
			if (null == objectControl || null == objectControl.Control || null == objectControl.PopupData)
				return;

			NGameObject.NControl.ItemPopup control = objectControl.Control;
			PopupData popupData = objectControl.PopupData;
			bool compare = null != popupData.CompareInfo && null != control.Popup_Compare;

			// Side by side the two popups stand apart by the dual offset; alone the base is centred.
			if (compare)
			{
				control.Popup_Base.transform.localPosition = new UnityEngine.Vector3(PopupData.s_DualPos_X, PopupData.s_DualPos_Y, 0f);
				control.Popup_Compare.transform.localPosition = new UnityEngine.Vector3(-PopupData.s_DualPos_X, PopupData.s_DualPos_Y, 0f);
			}
			else
			{
				control.Popup_Base.transform.localPosition = UnityEngine.Vector3.zero;
			}

			Draw(control, control.Popup_Base, popupData.BaseInfo);
			if (null != control.Popup_Compare)
			{
				if (compare)
					Draw(control, control.Popup_Compare, popupData.CompareInfo);
				else
					control.Popup_Compare.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Closes the popup; a small popup opened from it stays (the pet slot picker closes the
		/// popup as it opens).
		/// </summary>
		public static void Close()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.ItemPopup)
				return;

			Loader<NGameObject.NObject.NField.NControl.ItemPopup>.Unload(field.ItemPopup);
			field.ItemPopup = null;
		}

		/// <summary>
		/// Closes only the compare side; the base side stays as it is.
		/// </summary>
		public static void CompareClose()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.ItemPopup || null == field.ItemPopup.PopupData)
				return;

			field.ItemPopup.PopupData.CompareInfo = null;
			Refresh(field.ItemPopup);
		}

		/// <summary>
		/// Closes every item popup window: the popup, its small popups and the item info popup.
		/// </summary>
		public static void CloseAll()
		{
			NInnerPopupSet.Static.Instance.CloseAll();
			Close();
			NFunction.NItemInfoPopup.ItemInfoPopup.Close();
		}

		private static Info CreateInfo(Types.InfoType infoType, OpenPopupData.OpenType openType, Logic.NFeature.Item item, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight)
		{
			if (null == itemFlyweight && null != item)
				itemFlyweight = item.Base.Flyweight;
			Info info = new Info(infoType, openType.ContentsType, openType.ButtonType, openType.Contents, item, itemFlyweight);
			NDataConverting.InfoSetting.Execute(info);
			return info;
		}

		// The first worn equipment of the same parts, other than the item itself.
		private static Logic.NFeature.Item SearchEquipped(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, Logic.NFeature.Item item)
		{
			if (null == itemFlyweight || itemFlyweight.Equip.Null)
				return null;

			string partsCode = itemFlyweight.Equip.Parts.Code.Value;
			foreach (Logic.NFeature.NProperty.Suit.Slot slot in Logic.Static.Entity.User.Property.Suit.SlotTree.Values)
			{
				if (slot.Item.Base.Flyweight.Equip.Null)
					continue;
				if (null != item && slot.Item.Base.ItemNo == item.Base.ItemNo)
					return null;
				if (partsCode.Equals(slot.Item.Base.Flyweight.Equip.Parts.Code.Value))
					return slot.Item;
			}
			return null;
		}

		private static void Show(PopupData popupData)
		{
			if (null != popupData.CompareInfo)
			{
				popupData.BaseInfo.Compare(popupData.CompareInfo);
				popupData.CompareInfo.Compare(popupData.BaseInfo);
			}

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			field.ItemPopup = Loader<NGameObject.NObject.NField.NControl.ItemPopup>.Load(LoadComplete);
			field.ItemPopup.PopupData = popupData;
		}

		private static void LoadComplete(NGameObject.NObject.NField.NControl.ItemPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.ItemPopup);

			NGameObject.NControl.ItemPopup control = objectControl.Control;
			// The compare side is a copy of the base popup under its own parent.
			if (null == control.Popup_Compare && null != control.Popup_Compare_ParentObject)
			{
				var copy = UnityEngine.Object.Instantiate(control.Popup_Base.gameObject, control.Popup_Compare_ParentObject.transform) as UnityEngine.GameObject;
				control.Popup_Compare = copy.GetComponent<Popup>();
			}
			control.Initialize();
			control.Enable(objectControl.PopupData.Background);
			Refresh(objectControl);
		}

		private static void Draw(NGameObject.NControl.ItemPopup control, Popup popup, Info info)
		{
			var staticData = info.ItemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			var strategy = (object)staticData.NewType as NStrategy.IStrategy;
			Types.PopupType popupType = strategy.GetPopupType(info);

			control.SelectPopupType = popupType;
			control.SelectContentsType = info.ContentsType;
			control.SelectButtonType = info.ButtonType;

			popup.gameObject.SetActive(true);
			popup.PopupSet.gameObject.SetActive(true);
			popup.ContentsSet.gameObject.SetActive(true);
			foreach (IDraw draw in popupSetDrawList)
				draw.Draw(popupType, popup, info);
			foreach (IDraw draw in contentsSetDrawList)
				draw.Draw(popupType, popup, info);
			NButtonSet.Static.Instance.Draw(popup, info);
		}
	}
}
