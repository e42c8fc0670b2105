namespace NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup
{
	using Slot = NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot;

	/// <summary>
	/// A row of the pet buff potion list (or the clear button) pressed: the potion kind is
	/// registered as the deck slot's buff item, or the buff item is cleared, and the list closes.
	/// </summary>
	public class TouchPetBuffItem : NBase.NObject.IHandler
	{
		private byte slotIndex;

		public TouchPetBuffItem(byte slotIndex)
		{
			this.slotIndex = slotIndex;
		}

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }

		public void OnUp()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (field.ShortcutsRegistPopup == null)
				return;

			// The clear button is not a list row, so it finds no row and no slot.
			UIBase.NObject.NList.UIListItem row = UIBase.NComponent.Static.Instance.Temp.GetComponent<UIBase.NObject.NList.UIListItem>();
			Slot slot = null;
			if (row != null && false == field.ShortcutsRegistPopup.DicSlot.TryGetValue(row.Index, out slot))
				return;

			if (slot == null || slot.IsClearSlot)
			{
				Logic.NPerform.NGame.NUser.QA_PetBuffItemRegistClear.Send(slotIndex);
			}
			else
			{
				if (slot.IsExpired)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ShortcutsRegistPopup_SelectExpiredItem");
					return;
				}
				Logic.NPerform.NGame.NUser.QA_PetBuffItemRegist.Send(slotIndex, (ushort)slot.Flyweight.Index);
			}

			new Close().OnUp();
		}
	}
}
