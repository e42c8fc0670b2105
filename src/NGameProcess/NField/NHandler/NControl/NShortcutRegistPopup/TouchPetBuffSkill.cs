namespace NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup
{
	using Slot = NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot;
	using PetBuffSkill = NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.PetBuffSkill;

	/// <summary>
	/// A row of the pet buff skill list (or the clear button) pressed: the skill is registered in
	/// the deck slot's buff skill (skill slot 0) or set buff skill (skill slot 1), or that skill
	/// slot is cleared, and the list closes. A skill the user has not learned is not registered.
	/// </summary>
	public class TouchPetBuffSkill : NBase.NObject.IHandler
	{
		private byte slotIndex;
		private int skillSlot;

		public TouchPetBuffSkill(byte slotIndex, int skillSlot)
		{
			this.slotIndex = slotIndex;
			this.skillSlot = skillSlot;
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
				if (0 == skillSlot)
					Logic.NPerform.NGame.NUser.QA_PetBuffSkillRegistClear.Send(slotIndex);
				else
					Logic.NPerform.NGame.NUser.QA_PetBuffSetSkillRegistClear.Send(slotIndex);
			}
			else
			{
				PetBuffSkill skill = slot as PetBuffSkill;
				if (skill == null || false == skill.RegistEnableSkill)
					return;

				if (0 == skillSlot)
					Logic.NPerform.NGame.NUser.QA_PetBuffSkillRegist.Send(slotIndex, (ushort)skill.slotNum);
				else
					Logic.NPerform.NGame.NUser.QA_PetBuffSetSkillRegist.Send(slotIndex, (ushort)skill.slotNum);
			}

			new Close().OnUp();
		}
	}
}
