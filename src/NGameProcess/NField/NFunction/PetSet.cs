namespace NGameProcess.NField.NFunction
{
	using DeckSlot = Logic.NFeature.NProperty.PetDeck.Slot;
	using PetGroup = NGameObject.NControl.NTransactionSet.Pet;
	using Popup = NGameObject.NObject.NField.NControl.ShortcutsRegistPopup;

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
		public static void ShortcutsRegistPopup_Open_PetEquip(bool isEquipped)
		{
			if (isEquipped)
				new NHandler.NControl.NTransactionSetPet.PetEquipSlot().OnLongDown();
			else
				new NHandler.NControl.NTransactionSetPet.PetEquipRegist().OnUp();
		}

		public static void InfoPopup_Open_PetEquip()
		{
			new NHandler.NControl.NTransactionSetPet.PetEquipSlot().OnUp();
		}

		/// <summary>
		/// The buff skills of the shown deck slot: skill slot 0 is its buff skill, 1 its set buff
		/// skill; with one registered, the list can also clear it.
		/// </summary>
		public static void ShortcutsRegistPopup_Open_Buff(bool isRegisted, int skillSlot)
		{
			DeckSlot slot;
			byte tabType;
			if (getPetDeckSlot(out slot, out tabType))
				Pet.OpenBuffSkillPopup(tabType, skillSlot, isRegisted);
		}

		/// <summary>
		/// The buff potions of the bag a pet can use, one entry a kind; with one registered, the
		/// list can also clear it.
		/// </summary>
		public static void ShortcutsRegistPopup_Open_BuffItem(bool isRegisted)
		{
			DeckSlot slot;
			byte tabType;
			if (!getPetDeckSlot(out slot, out tabType))
				return;

			Popup popup = OpenShortcutsRegistPopup(Popup.SlotType.BuffItem, isRegisted,
				new NHandler.NControl.NShortcutRegistPopup.TouchPetBuffItem(tabType));
			if (null == popup)
				return;

			foreach (var pair in Logic.Static.Entity.User.Bag.SortTree)
			{
				if (pair.Key.BuffPotion.Null || false == pair.Key.BuffPotion.PetSkill || 0 == pair.Value.ItemCount)
					continue;

				Popup.Slot entry = new Popup.Slot();
				entry.slotType = Popup.SlotType.BuffItem;
				entry.Flyweight = pair.Key.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
				entry.StackCount = pair.Value.StackCount;
				popup.DicSlot.Add(popup.DicSlot.Count, entry);
			}
			NUI.ShortcutsRegistPopup.SortOrder();
		}

		/// <summary>
		/// The fever buffs the user holds, listed when the shown slot's pet set unlocks the fever
		/// buff; with the fever buff turned on, the list can also turn it off.
		/// </summary>
		public static void ShortcutsRegistPopup_Open_Fever(bool isUnlocked)
		{
			Popup popup = OpenShortcutsRegistPopup(Popup.SlotType.FeverBuff,
				isUnlocked && Logic.Static.Entity.User.PetDeck.EnableFeverBuff,
				new NHandler.NControl.NShortcutRegistPopup.TouchPetFeverBuff());
			if (null == popup || false == isUnlocked)
				return;

			foreach (var data in Logic.Static.Entity.User.FeverBuff.Tree.Values)
			{
				Popup.Slot entry = new Popup.Slot();
				entry.slotType = Popup.SlotType.FeverBuff;
				entry.slotNum = data.Flyweight.Index.Value;
				popup.DicSlot.Add(popup.DicSlot.Count, entry);
			}
		}

		/// <summary>
		/// Loads the shortcut popup for a kind of entry with its DicSlot emptied for the caller to
		/// fill; null while a popup is already open. Once loaded, the list rows (and the clear
		/// button, shown only when something is registered) press into the handler.
		/// </summary>
		internal static Popup OpenShortcutsRegistPopup(Popup.SlotType slotType, bool isRegisted, NBase.NObject.IHandler handler)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null != field.ShortcutsRegistPopup)
				return null;

			field.ShortcutsRegistPopup = NResource.NUI.Loader<Popup>.Load(delegate(Popup objectControl)
			{
				LoadCompleteShortcutsRegistPopup(objectControl, isRegisted, handler);
			});
			field.ShortcutsRegistPopup.slotType = slotType;
			field.ShortcutsRegistPopup.DicSlot.Clear();
			return field.ShortcutsRegistPopup;
		}

		private static void LoadCompleteShortcutsRegistPopup(Popup objectControl, bool isRegisted, NBase.NObject.IHandler handler)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Swift.Infra.Trace.Assert(objectControl == field.ShortcutsRegistPopup);

			field.ShortcutsRegistPopup.Control.Enable(true);
			field.ShortcutsRegistPopup.Control.InitSlotButton.gameObject.SetActive(isRegisted);
			field.ShortcutsRegistPopup.Control.InitSlotDisable.SetActive(false == isRegisted);
			if (isRegisted)
				field.ShortcutsRegistPopup.Control.InitSlotButton.Handler = handler;
			field.ShortcutsRegistPopup.Control.CloseButton.Handler = new NHandler.NControl.NShortcutRegistPopup.Close();

			NUI.ShortcutsRegistPopup.CreateRegistList(field.ShortcutsRegistPopup.DicSlot.Count, handler);
			NUI.ShortcutsRegistPopup.SetShownListData();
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
