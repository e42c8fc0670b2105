namespace NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup
{
	using Slot = NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot;

	/// <summary>
	/// A row of the pet gear list pressed: the gear is installed on the pet of the slot, or the
	/// clear button takes the pet's gear off. The list closes.
	/// </summary>
	public class TouchPetEquipItem : NBase.NObject.IHandler
	{
		private byte petSlotIndex;

		public TouchPetEquipItem(byte petSlotIndex)
		{
			this.petSlotIndex = petSlotIndex;
		}

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.ShortcutsRegistPopup == null)
				return;

			UIBase.NObject.NList.UIListItem row = UIBase.NComponent.Static.Instance.Temp.GetComponent<UIBase.NObject.NList.UIListItem>();
			Slot slot = null;
			if (row != null && false == field.ShortcutsRegistPopup.DicSlot.TryGetValue(row.Index, out slot))
				return;

			Logic.NFeature.Item item;
			if (slot == null || slot.IsClearSlot)
			{
				Logic.NPerform.NGame.NItem.QA_UninstallPetEquipItem.Send(petSlotIndex);
			}
			else if (slot.IsExpired)
			{
				NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ShortcutsRegistPopup_SelectExpiredItem");
				return;
			}
			else if (Logic.Static.Entity.User.Bag.ItemTree.TryGetValue(slot.ItemNo, out item))
			{
				Logic.NPerform.NGame.NItem.CQ_InstallPetEquipItem.Send(petSlotIndex, item.Base.ItemNo, item.Base.Flyweight.Package.Index.Value);
			}

			new Close().OnUp();
		}
	}
}
