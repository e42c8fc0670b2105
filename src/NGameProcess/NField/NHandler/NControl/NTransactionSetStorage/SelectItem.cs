/*
 * Opens the info popup for a storage slot on release. It reads the pressed row from UI static
 * Temp, maps the row index to a storage entry, and maps the entry's handle to the user's item.
 * That item becomes the field's FocusStorageItem. With the item popup refactoring define on, the
 * shared ItemPopup opens with storage content and buttons. Otherwise the older ItemInfoPopup is
 * loaded and given the item, and LoadComplete wires close and withdraw on every info set before
 * showing it.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetStorage
{
	using NGameObject.NControl.NItemPopup.NData;
	using static NGameObject.NControl.NItemPopup.Types;

	/// <summary>
	/// A storage slot pressed: the stored item becomes the focus and its info popup opens with the
	/// withdraw button.
	/// </summary>
	public class SelectItem : NBase.NObject.IHandler
	{
		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			// When the object in Temp has no UIListItem, the release is ignored.
			UIBase.NObject.NList.UIListItem row = UIBase.NComponent.Static.Instance.Temp.GetComponent<UIBase.NObject.NList.UIListItem>();
			if (row == null)
				return;

			NGameObject.NObject.NStatic.Storage.Item entry;
			Logic.NFeature.Item item;
			// An empty slot has no entry in the index map.
			if (false == NGameObject.NObject.Static.Instance.Global.Storage.DicItem.TryGetValue((uint)row.Index, out entry)
				|| false == Logic.Static.Entity.User.Storage.ItemTree.TryGetValue(entry.Handle, out item))
				return;

			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// The focus is set before either popup path, so both see the same item.
			field.Storage.FocusStorageItem = item;

			// The branch is chosen by the define table; when the define is on, the older
			// ItemInfoPopup is never loaded.
			if (Logic.NBranch.Static.Instance.Define[Logic.NBranch.Define.Type._ITEMPOPUP_REFACTORING_2017_08])
			{
				OpenPopupData openData = new OpenPopupData();
				// Storage content with the Storage_Storage button type is what selects the
				// withdraw layout in the shared popup.
				openData.BaseOpenType = new OpenPopupData.OpenType(ContentsType.Storage, ButtonType.Storage_Storage);
				// With no compare type, the popup shows only this item.
				openData.CompareOpenType = null;
				openData.ItemFeature = item;
				openData.ItemFlyweight = item.Base.Flyweight;
				NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(openData);
				return;
			}

			// A popup already loading or open blocks a second one.
			if (field.ItemInfoPopup != null)
				return;
			field.ItemInfoPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Load(LoadComplete);
			// LoadComplete reads FocusItem back from the field's popup, so it is set on the
			// returned object here.
			field.ItemInfoPopup.FocusItem = item;
		}

		private void LoadComplete(NGameObject.NObject.NField.NControl.ItemInfoPopup objectControl)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			// The loaded control must be the popup stored in the field by OnUp.
			Swift.Infra.Trace.Assert(objectControl == field.ItemInfoPopup);

			NGameObject.NControl.ItemInfoPopup control = field.ItemInfoPopup.Control;
			control.Enable(true);
			// Every info set gets its own close handler and the same storage withdraw handler,
			// because which set is shown depends on the item's kind.
			control.EquipInfoPopupSet.CloseButton.Handler = new NItemInfoEquipment.Close();
			control.EquipInfoPopupSet.WithdrawButton.Handler = new NItemInfoPopup.NStorage.Withdraw();
			control.CashEquipInfoPopupSet.CloseButton.Handler = new NItemInfoEquipment.Close();
			control.CashEquipInfoPopupSet.WithdrawButton.Handler = new NItemInfoPopup.NStorage.Withdraw();
			control.ConsumableInfoPopup.CloseButton.Handler = new NItemInfoConsume.Close();
			control.ConsumableInfoPopup.WithdrawButton.Handler = new NItemInfoPopup.NStorage.Withdraw();
			control.EtcInfoPopup.CloseButton.Handler = new NItemInfoEtc.Close();
			control.EtcInfoPopup.WithdrawButton.Handler = new NItemInfoPopup.NStorage.Withdraw();
			control.PetPopupSet.CloseButton.Handler = new NItemInfoPet.Close();
			control.PetPopupSet.WithdrawButton.Handler = new NItemInfoPopup.NStorage.Withdraw();
			control.PetEquipPopup.CloseButton.Handler = new NItemInfoPetEquip.Close();
			control.PetEquipPopup.WithdrawButton.Handler = new NItemInfoPopup.NStorage.Withdraw();

			// The item shown is the one stored on the popup in OnUp, not re-read from the slot.
			NGameProcess.NField.NFunction.NUI.ItemInfoPopup.ShowStorageItemInfo(field.ItemInfoPopup.FocusItem);
		}
	}
}
