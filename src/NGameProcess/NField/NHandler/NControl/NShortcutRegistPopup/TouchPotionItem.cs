namespace NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup
{
	using Slot = NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot;

	/// <summary>
	/// A row of the potion list (or the clear button) pressed: the potion kind is registered in the
	/// quick slot, or the slot is cleared, and the list closes.
	/// </summary>
	public class TouchPotionItem : NBase.NObject.IHandler
	{
		private int slotIndex;

		public TouchPotionItem(int slotIndex)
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
				Logic.NPerform.NGame.NItem.CQ_ClearQuickSlot.Send((byte)slotIndex);
				// Its answer is a bare ack, so the client's own slot is cleared here.
				Logic.Static.Entity.User.QuickSlot.ItemTree.Remove((byte)slotIndex);
				NGameProcess.NField.NFunction.Character.RefreshPotionSlot();
			}
			else
			{
				if (slot.IsExpired)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ShortcutsRegistPopup_SelectExpiredItem");
					return;
				}
				Logic.NPerform.NGame.NItem.CQ_SetQuickSlot.Send((byte)slotIndex, (ushort)slot.Flyweight.Index);
			}

			new Close().OnUp();
		}
	}
}
