namespace NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup
{
	using Slot = NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot;

	/// <summary>
	/// A row of the pet fever buff list pressed turns the pet deck's fever buff on; the clear
	/// button turns it off. The list closes.
	/// </summary>
	public class TouchPetFeverBuff : NBase.NObject.IHandler
	{
		public TouchPetFeverBuff()
		{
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

			Logic.NPerform.NGame.NUser.QA_PetFeverRegist.Send(slot != null && false == slot.IsClearSlot);

			new Close().OnUp();
		}
	}
}
