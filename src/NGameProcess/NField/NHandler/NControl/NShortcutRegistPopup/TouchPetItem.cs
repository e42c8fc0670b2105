namespace NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup
{
	using Slot = NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Slot;
	using Pet = NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.Pet;

	/// <summary>
	/// A row of the pet list pressed: the pet goes into the pet deck slot, the clear button takes
	/// the slot's pet back to the bag, and the shop row opens the crystal shop. The list closes.
	/// </summary>
	public class TouchPetItem : NBase.NObject.IHandler
	{
		private byte slotIndex;

		public TouchPetItem(byte slotIndex)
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

			UIBase.NObject.NList.UIListItem row = UIBase.NComponent.Static.Instance.Temp.GetComponent<UIBase.NObject.NList.UIListItem>();
			Slot slot = null;
			if (row != null && false == field.ShortcutsRegistPopup.DicSlot.TryGetValue(row.Index, out slot))
				return;

			Pet pet = slot as Pet;
			if (slot == null || slot.IsClearSlot)
			{
				if (Logic.Static.Entity.User.PetDeck.SlotTree.ContainsKey(slotIndex))
					Logic.NPerform.NGame.NItem.CQ_MoveFromPetDeckToBag.Send(slotIndex);
			}
			else if (pet != null && pet.IsShopShortcut)
			{
				Logic.NPerform.NGame.NOperate.QA_ReadCristalShopTab.Send(Logic.NTable.NDynamic.Static.Instance.CristalShopTabContainer.Version);
				Logic.NPerform.NGame.NStore.QA_StoreOpen.Send(1, 0, 0);
			}
			else
			{
				if (slot.IsExpired)
				{
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("ShortcutsRegistPopup_SelectExpiredItem");
					return;
				}
				Logic.NPerform.NGame.NItem.CQ_MoveFromBagToPetDeck.Send(slotIndex, slot.ItemNo);
			}

			new Close().OnUp();
		}
	}
}
