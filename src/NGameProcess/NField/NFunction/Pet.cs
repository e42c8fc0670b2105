namespace NGameProcess.NField.NFunction
{
	using System.Collections.Generic;
	using DeckSlot = Logic.NFeature.NProperty.PetDeck.Slot;
	using PetGroup = NGameObject.NControl.NTransactionSet.Pet;
	using PetButton = NGameObject.NControl.NTransactionSet.PetBtnSet;
	using EBtnType = NGameObject.NControl.NTransactionSet.PetBtnControl.EBtnType;
	using EInteger = Logic.NTable.NSubFlyweight.Option.Type.EInteger;

	/// <summary>
	/// The pet deck: the pet tab of the suit window (the slot's pet, accessory, buffs and
	/// automatic potions), the pet slots of the main interface, and the feed and accessory
	/// upgrade popups of a slot.
	/// </summary>
	public static class Pet
	{
		private const string EMPTY_ICON = "blank64";

		private static PetGroup GetGroup()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.Suit || null == field.Suit.Control)
				return null;
			return field.Suit.Control.suit.PetGroup;
		}

		private static DeckSlot GetSlot(byte offset)
		{
			DeckSlot slot;
			Logic.Static.Entity.User.PetDeck.SlotTree.TryGetValue(offset, out slot);
			return slot;
		}

		private static string IconOf(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
		{
			var pair = (null == flyweight) ? null : flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			return (null == pair) ? EMPTY_ICON : pair.IconName;
		}

		private static string SkillIconOf(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight)
		{
			var pair = (null == flyweight) ? null : flyweight.pair as ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight;
			return (null == pair) ? EMPTY_ICON : pair.SkillMenuIcon;
		}

		private static int OptionValue(Logic.NTable.NSubFlyweight.Option option, EInteger type)
		{
			int sum = 0;
			if (null == option)
				return sum;
			foreach (var each in option.IntegerList)
			{
				if ((int)type == each.Index)
					sum += each.Value;
			}
			return sum;
		}

		private static bool ExistInBag(System.Predicate<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> match)
		{
			foreach (var pair in Logic.Static.Entity.User.Bag.SortTree)
			{
				if (0 < pair.Value.ItemCount && match(pair.Key))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Sets up the pet tab when the suit window opens: the slot buttons and the first slot.
		/// </summary>
		public static void PetControlInit()
		{
			PetGroup group = GetGroup();
			if (null == group)
				return;

			foreach (PetButton button in group.btnControl.BtnList)
			{
				button.BtnMy.Handler = new NHandler.NControl.NTransactionSetPet.PetBtnSet(button.btnIndex);
			}
			group.SelectedTab = group.DEFAULT_TAB;
			group.SlotTab.Change((int)group.DEFAULT_TAB);
			ResetPetDeckSlot((byte)group.DEFAULT_TAB);
			UpdatePotion();
		}

		public static void ResetPetDeckSlot()
		{
			PetGroup group = GetGroup();
			if (null == group || PetGroup.ETab.SlotMax <= group.SelectedTab)
				return;
			ResetPetDeckSlot((byte)group.SelectedTab);
		}

		/// <summary>
		/// Draws the pet tab for a deck slot: the pet, its level, experience and options, its
		/// accessory and the buff buttons it has unlocked.
		/// </summary>
		public static void ResetPetDeckSlot(byte offset)
		{
			PetGroup group = GetGroup();
			if (null == group)
				return;

			NGameObject.NControl.NTransactionSet.PetBtnControl control = group.btnControl;
			DeckSlot slot = GetSlot(offset);
			control.PetNum.SetText((offset + 1).ToString());
			group.PetSlotNumber.SetText((offset + 1).ToString());

			if (null == slot || null == slot.item)
			{
				foreach (PetButton button in control.BtnList)
					button.BtnIdle();
				control.PetLV.SetText(string.Empty);
				control.PetName.SetText(string.Empty);
				control.PetExp.SetText(string.Empty);
				control.PetTime.SetText(string.Empty);
				control.PetATT.SetText(string.Empty);
				control.PetDEF.SetText(string.Empty);
				control.PetHP.SetText(string.Empty);
				control.PetMP.SetText(string.Empty);
				control.BtnPetUpgrade.Disable();
				control.BtnEquipUpgrade.Disable();
				return;
			}

			Logic.NFeature.NItem.Pet pet = slot.item.Pet;
			var itemPair = slot.item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			control.PetName.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemPair.Language));
			control.PetLV.SetText("Lv " + pet.PetLevel.Index.Value);
			control.PetExp.SetText((null == pet.PetLevel.Next) ? "MAX" : pet.PetExp + " / " + pet.PetLevel.Next.Exp.Value);
			control.PetTime.SetText(slot.item.Period.IsInfinite ? string.Empty : slot.item.Period.EndTime.ToString());
			control.PetATT.SetText(OptionValue(pet.PetLevel.Option, EInteger.Attack).ToString());
			control.PetDEF.SetText(OptionValue(pet.PetLevel.Option, EInteger.Defense).ToString());
			control.PetHP.SetText(OptionValue(pet.PetLevel.Option, EInteger.MaxHealth).ToString());
			control.PetMP.SetText(OptionValue(pet.PetLevel.Option, EInteger.MaxMana).ToString());
			control.BtnPetUpgrade.Enable();
			if (null != pet.EquipItemFlyweight)
				control.BtnEquipUpgrade.Enable();
			else
				control.BtnEquipUpgrade.Disable();

			foreach (PetButton button in control.BtnList)
			{
				switch ((EBtnType)button.btnIndex)
				{
				case EBtnType.Pet:
					button.BtnActivateItem(itemPair.IconName);
					break;
				case EBtnType.Acc:
					if (null != pet.EquipItemFlyweight)
						button.BtnActivateItem(IconOf(pet.EquipItemFlyweight));
					else
						button.BtnIdle();
					break;
				case EBtnType.Buff_1:
					if (false == slot.IsUnlockBuff)
						button.BtnDeactivateLock();
					else if (null != slot.BuffSkill)
						button.BtnActivateSkill(SkillIconOf(slot.BuffSkill));
					else
						button.BtnIdle();
					break;
				case EBtnType.Buff_2:
					if (false == slot.IsUnlockSetBuff)
						button.BtnDeactivateLock();
					else if (null != slot.SetBuffSkill)
						button.BtnActivateSkill(SkillIconOf(slot.SetBuffSkill));
					else
						button.BtnIdle();
					break;
				case EBtnType.Buff_Item:
					if (false == slot.IsUnlockBuffPotion)
						button.BtnDeactivateLock();
					else if (null != slot.BuffPotion && ExistInBag(flyweight => flyweight == slot.BuffPotion))
						button.BtnActivateItem(IconOf(slot.BuffPotion));
					else if (null != slot.BuffPotion)
						button.BtnDeactivate();
					else
						button.BtnIdle();
					break;
				case EBtnType.Fever:
					if (slot.IsUnlockFeverBuff)
						button.BtnActivateFever();
					else
						button.BtnDeactivateLock();
					break;
				}
			}
		}

		/// <summary>
		/// The remaining time of the shown slot, as the pet tab counts it down.
		/// </summary>
		public static void PetControl_SetTime(string text)
		{
			PetGroup group = GetGroup();
			if (null == group)
				return;
			group.btnControl.PetTime.SetText(text);
		}

		/// <summary>
		/// Draws the automatic HP and MP potions of the pet tab from their quick slots.
		/// </summary>
		public static void UpdatePotion()
		{
			PetGroup group = GetGroup();
			if (null == group)
				return;
			DrawPotion(group.HPPotionStatus, (byte)ShortcutPotion.Index.HP);
			DrawPotion(group.MPPotionStatus, (byte)ShortcutPotion.Index.MP);
		}

		private static void DrawPotion(NGameObject.NControl.NTransactionSet.NPet.AutoPotionStatus status, byte quickSlot)
		{
			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight;
			Logic.NFeature.NProperty.Bag.Sort sort = null;
			bool registered = Logic.Static.Entity.User.QuickSlot.ItemTree.TryGetValue(quickSlot, out flyweight);
			if (registered)
				Logic.Static.Entity.User.Bag.SortTree.TryGetValue(flyweight, out sort);

			status.ItemButton.gameObject.SetActive(registered);
			status.ItemRegistButton.gameObject.SetActive(false == registered);
			status.Icon.SetSpriteCustomSize(registered ? IconOf(flyweight) : EMPTY_ICON, 2);
			status.Cover.gameObject.SetActive(registered && (null == sort || 0 == sort.StackCount));
			status.Count.SetText((null == sort) ? string.Empty : sort.StackCount.ToString());
		}

		/// <summary>
		/// Draws the main interface slot of a deck slot: the pet (called out or not, expired or
		/// not), or an empty slot marked when the bag holds a pet.
		/// </summary>
		public static void ResetPetQuickSlot(byte offset)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.MainInterface || null == field.MainInterface.Control)
				return;

			List<NGameObject.NControl.NMainInterface.PetSlot> slotList = field.MainInterface.Control.ControlContainer.ListPetSlot;
			if (slotList.Count <= offset)
				return;

			NGameObject.NControl.NMainInterface.PetSlot petSlot = slotList[offset];
			DeckSlot slot = GetSlot(offset);
			if (null == slot || null == slot.item)
			{
				petSlot.ShowInActiveSet(ExistInBag(flyweight => false == flyweight.Pet.Null));
				return;
			}
			petSlot.ShowActiveSet(IconOf(slot.item.Base.Flyweight), null != slot.petAgent, slot.item.Period.IsExpire);
		}

		public static void ResetPetQuickSlot()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.MainInterface || null == field.MainInterface.Control)
				return;

			for (int i = 0; i < field.MainInterface.Control.ControlContainer.ListPetSlot.Count; ++i)
				ResetPetQuickSlot((byte)i);
		}

		/// <summary>
		/// The empty pet slots of the main interface are marked when the bag holds a pet.
		/// </summary>
		public static void RefreshPetQuickSlotRegistMark()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.MainInterface || null == field.MainInterface.Control)
				return;

			bool exist = ExistInBag(flyweight => false == flyweight.Pet.Null);
			List<NGameObject.NControl.NMainInterface.PetSlot> slotList = field.MainInterface.Control.ControlContainer.ListPetSlot;
			for (int i = 0; i < slotList.Count; ++i)
			{
				if (null == GetSlot((byte)i))
					slotList[i].RegistIcon.SetActive(exist);
			}
		}

		/// <summary>
		/// The buff skill list of a deck slot, for its buff skill; with one registered, the list
		/// can also clear it.
		/// </summary>
		public static void BuffSkillShortcutsRegistPopupOpen(byte petDeckSlotIndex)
		{
			DeckSlot slot = GetSlot(petDeckSlotIndex);
			OpenBuffSkillPopup(petDeckSlotIndex, 0, null != slot && null != slot.BuffSkill);
		}

		/// <summary>
		/// Lists the buff skills of the skill table, each by its root skill: those the user has
		/// learned can be registered, those of the user's job not yet learned are listed marked
		/// impossible. Skill slot 0 is the deck slot's buff skill, 1 its set buff skill.
		/// </summary>
		internal static void OpenBuffSkillPopup(byte petDeckSlotIndex, int skillSlot, bool isRegisted)
		{
			var popup = PetSet.OpenShortcutsRegistPopup(NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.SlotType.PetBuffSkill, isRegisted,
				new NHandler.NControl.NShortcutRegistPopup.TouchPetBuffSkill(petDeckSlotIndex, skillSlot));
			if (null == popup)
				return;

			Logic.NFeature.NProperty.SkillDeck skillDeck = Logic.Static.Entity.User.SkillDeck;
			var job = Logic.Static.Entity.User.Property.Player.Job;
			foreach (Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skill in Logic.NTable.NFlyweight.NBattle.NSkill.Skill.Static.Instance.BinaryContainer)
			{
				if (false == skill.root || false == skill.BuffSkill)
					continue;

				Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight learned = skillDeck.SearchRoot(skill.Index);
				if (null == learned && skill.Job != job)
					continue;

				var entry = new NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.PetBuffSkill();
				entry.slotType = NGameObject.NObject.NField.NControl.ShortcutsRegistPopup.SlotType.PetBuffSkill;
				entry.PetDeckSlotIndex = petDeckSlotIndex;
				entry.slotNum = skill.Index;
				entry.slotSubNum = skillSlot;
				entry.SkillFlyweight = ((null != learned) ? learned : skill).pair as ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight;
				entry.RegistEnableSkill = null != learned;
				popup.DicSlot.Add(popup.DicSlot.Count, entry);
			}
		}

		/// <summary>
		/// Draws the feed popup of a deck slot: the level and experience before and after one
		/// feed, and the feed the bag holds.
		/// </summary>
		public static void RefreshFeedPopup(byte slotIndex)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			DeckSlot slot = GetSlot(slotIndex);
			if (null == field.PetFeedPopup || null == slot)
				return;

			NGameObject.NControl.PetFeedPopup control = field.PetFeedPopup.Control;
			Logic.NFeature.NItem.Pet pet = slot.item.Pet;
			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight feed = slot.item.Base.Flyweight.Pet.FeedItemCode;
			Logic.NTable.NFlyweight.NItem.PetLevel.Flyweight next = pet.PetLevel.Next;

			control.ItemFlyweight = feed;
			control.PetIcon.SetSpriteCustomSize(IconOf(slot.item.Base.Flyweight), 2);
			control.FeedIcon.SetSpriteCustomSize(IconOf(feed), 2);
			control.PrevLevel.SetText(pet.PetLevel.Index.Value.ToString());
			control.NextLevel.SetText((null == next) ? pet.PetLevel.Index.Value.ToString() : next.Index.Value.ToString());
			control.PrevExp.SetText(pet.PetExp.ToString());
			control.NextExp.SetText((null == next) ? string.Empty : next.Exp.Value.ToString());

			Logic.NFeature.NProperty.Bag.Sort sort = null;
			if (null != feed)
				Logic.Static.Entity.User.Bag.SortTree.TryGetValue(feed, out sort);
			control.FeedCount.SetText(((null == sort) ? 0 : sort.StackCount).ToString());

			ResetPetDeckSlot(slotIndex);
		}

		/// <summary>
		/// Draws the accessory upgrade popup of a deck slot: the accessory's usable option at its
		/// level and at the next, and the money the next level costs.
		/// </summary>
		public static void RefreshUpgradeEquipPopup(byte offset)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			DeckSlot slot = GetSlot(offset);
			if (null == field.PetUpgradeEquipPopup || null == slot || null == slot.item.Pet.EquipItemFlyweight)
				return;

			NGameObject.NControl.PetUpgradeEquipPopup control = field.PetUpgradeEquipPopup.Control;
			Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight equip = slot.item.Pet.EquipItemFlyweight;
			Logic.NTable.NFlyweight.NItem.PetEquipLevel.Flyweight level = slot.item.Pet.EquipItemLevel;
			Logic.NTable.NFlyweight.NItem.PetEquipLevel.Flyweight next = (null == level) ? null : level.Next;
			EInteger type = equip.PetEquip.UsableOption;

			var label = ClientLogic.Table.NFlyweight.NItem.OptionLabel.Static.Instance.Container.SearchCode(type.ToString());
			string typeText = (null == label) ? type.ToString() : ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(label.Label.Value);
			control.ItemIcon.SetSpriteCustomSize(IconOf(equip), 2);
			control.PrevOptionType.SetText(typeText);
			control.NextOptionType.SetText(typeText);
			control.PrevOptionValue.SetText((null == level) ? "0" : OptionValue(level.GetOption(type), type).ToString());
			control.NextOptionValue.SetText((null == next) ? "MAX" : OptionValue(next.GetOption(type), type).ToString());
			control.CostValue.SetText((null == next) ? string.Empty : next.UpgradeCost.Money.Value.ToString());

			field.PetUpgradeEquipPopup.slot = slot;
			field.PetUpgradeEquipPopup.slotIndex = offset;
			ResetPetDeckSlot(offset);
		}
	}
}
