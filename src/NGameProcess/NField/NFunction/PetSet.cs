namespace NGameProcess.NField.NFunction
{
	using DeckSlot = Logic.NFeature.NProperty.PetDeck.Slot;
	using PetGroup = NGameObject.NControl.NTransactionSet.Pet;

	/// <summary>
	/// What the buttons of the pet tab open for the deck slot shown: the popups to register a pet
	/// or an accessory, and the item information of the pet or its accessory.
	/// </summary>
	public static class PetSet
	{
		/// <summary>
		/// The deck slot of the tab shown; false when no tab is shown or the slot is empty.
		/// </summary>
		public static bool getPetDeckSlot(out DeckSlot slot, out byte tabType)
		{
			return getPetDeckSlot_Pet(out slot, out tabType) && null != slot;
		}

		/// <summary>
		/// As getPetDeckSlot, but an empty slot of a shown tab succeeds with a null slot, so a pet
		/// can be registered there.
		/// </summary>
		public static bool getPetDeckSlot_Pet(out DeckSlot slot, out byte tabType)
		{
			slot = null;
			tabType = 0;
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.Suit || null == field.Suit.Control)
				return false;

			PetGroup group = field.Suit.Control.suit.PetGroup;
			if (PetGroup.ETab.SlotMax <= group.SelectedTab)
				return false;

			tabType = (byte)group.SelectedTab;
			Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(tabType, out slot);
			return true;
		}

		public static void ShortcutsRegistPopup_Open_Pet()
		{
			new NHandler.NControl.NTransactionSetPet.PetRegist().OnUp();
		}

		public static void InfoPopup_Open_Pet()
		{
			DeckSlot slot;
			byte tabType;
			if (getPetDeckSlot(out slot, out tabType))
				NUI.ItemInfoPopup.ShowSuitItem(slot.item);
		}

		/// <summary>
		/// The accessories the pet can wear; with one worn, the list can also take it off.
		/// </summary>
		public static void ShortcutsRegistPopup_Open_PetEquip(bool isEquiped)
		{
			if (isEquiped)
				new NHandler.NControl.NTransactionSetPet.PetEquipSlot().OnLongDown();
			else
				new NHandler.NControl.NTransactionSetPet.PetEquipRegist().OnUp();
		}

		public static void InfoPopup_Open_PetEquip()
		{
			new NHandler.NControl.NTransactionSetPet.PetEquipSlot().OnUp();
		}

		/// <summary>
		/// A buff potion left the bag: the pet tab and the pet slots show which buffs can still be used.
		/// </summary>
		public static void CheckAll_BuffPotionItemEnable()
		{
			Pet.ResetPetDeckSlot();
			Pet.ResetPetQuickSlot();
		}
	}
}
