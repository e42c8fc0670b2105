namespace NGameProcess.NField.NFunction
{
	using SuitSlot = NGameObject.NControl.NTransactionSet.SuitSlot;
	using WornSlot = Logic.NFeature.NProperty.Suit.Slot;

	/// <summary>
	/// The equipment slots of the suit window drawn from what the player wears, the plus mark on
	/// the empty slots the bag has something for, and the liberation key (a buff that lets the
	/// player wear equipment above the level).
	/// </summary>
	public static class Suit
	{
		private static NGameObject.NControl.NTransactionSet.Suit GetControl()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.Suit || null == field.Suit.Control)
				return null;
			return field.Suit.Control.suit;
		}

		/// <summary>
		/// Draws the slot that wears the item, when it is worn.
		/// </summary>
		public static void UpdateSlot(Logic.NFeature.Item item)
		{
			if (null == item)
				return;

			WornSlot slot;
			if (Logic.Static.Entity.User.Property.Suit.SlotTree.TryGetValue(item.Base.ItemNo, out slot))
				UpdateSlot(slot);
		}

		public static void UpdateSlot(WornSlot slot)
		{
			var control = GetControl();
			if (null == control || null == slot.Item || slot.Item.Base.Flyweight.Equip.Null)
				return;

			SuitSlot slotControl = control.GetEquipGroupSlot(slot.Item.Base.Flyweight.Equip.Parts.Code.Value, slot.Offset);
			if (null == slotControl)
				return;

			slotControl.Clear();
			var itemFlyweight = slot.Item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
			slotControl.ItemIcon.SetSpriteCustomSize(itemFlyweight.IconName, 2);
			slotControl.SlotButton.SetState(true, true);
			if (null != slotControl.PlusIcon)
				slotControl.PlusIcon.SetActive(false);
		}

		public static void UpdateSlotAll()
		{
			var control = GetControl();
			if (null == control)
				return;

			control.ClearAllEquipGroupSprite();
			foreach (WornSlot slot in Logic.Static.Entity.User.Property.Suit.SlotTree.Values)
			{
				UpdateSlot(slot);
			}
		}

		/// <summary>
		/// An empty slot shows the plus mark when the bag holds equipment of its parts that the
		/// player's level (lowered by the liberation key) allows.
		/// </summary>
		public static void UpdateSlotPlusIcon()
		{
			var control = GetControl();
			if (null == control)
				return;

			Logic.NFeature.User user = Logic.Static.Entity.User;
			int levelLimit = user.Property.Player.Level.Level.Index.Value
				+ user.Property.Battler.Option.GetInteger(Logic.NTable.NSubFlyweight.Option.Type.EInteger.DecreaseEquipLevel);

			foreach (var objectSlot in control.EquipGroupSet.arrObj)
			{
				SuitSlot slotControl = objectSlot.GetComponent<SuitSlot>();
				if (null == slotControl || null == slotControl.PlusIcon || null == slotControl.PermissionParts)
					continue;

				bool worn = false;
				foreach (WornSlot slot in user.Property.Suit.SlotTree.Values)
				{
					if (slot.Offset == slotControl.Offset && false == slot.Item.Base.Flyweight.Equip.Null
						&& 0 <= System.Array.IndexOf(slotControl.PermissionParts, slot.Item.Base.Flyweight.Equip.Parts.Code.Value))
					{
						worn = true;
						break;
					}
				}

				bool exist = false;
				if (false == worn)
				{
					foreach (Logic.NFeature.Item item in user.Bag.ItemTree.Values)
					{
						var equip = item.Base.Flyweight.Equip;
						if (false == equip.Null && equip.Level <= levelLimit
							&& 0 <= System.Array.IndexOf(slotControl.PermissionParts, equip.Parts.Code.Value))
						{
							exist = true;
							break;
						}
					}
				}
				slotControl.PlusIcon.SetActive(exist);
			}
		}

		/// <summary>
		/// The worn equipment changed: the bag is compared with it anew.
		/// </summary>
		public static void UpdateComparedEquip()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.QuickEquipManager)
				return;
			field.QuickEquipManager.IsChange = true;
		}

		/// <summary>
		/// Shows the key with the levels it lowers and the time its buff has left; the slots worn
		/// above the player's level thanks to it carry the key mark.
		/// </summary>
		public static void OnUILiberationKye(int decreaseEquipLevel)
		{
			var control = GetControl();
			if (null == control)
				return;
			NGameObject.NObject.NField.NControl.Suit suit = NGameObject.NObject.Static.Instance.Field.Suit;

			control.LiberationKey.SetActive(true);
			control.LiberationKeyDesc.SetText(string.Format(suit.LiberationKeyDescTxt, decreaseEquipLevel));

			NGameObject.NObject.NField.NAgent.BuffManager.Buff buff = FindLiberationKeyBuff();
			if (null != buff)
			{
				suit.buffHandler = buff.LogicBuff.Handle;
				long remain = System.Math.Max(0L, (long)buff.LogicBuff.EndTick - (long)Logic.Static.Entity.ServerTick) / 1000L;
				long day = remain / 86400L, hour = remain % 86400L / 3600L, minute = remain % 3600L / 60L;
				string text = (0 < day) ? string.Format(suit.DurationDayFormatTxt, day, hour)
					: (0 < hour) ? string.Format(suit.DurationHourFormatTxt, hour, minute)
					: string.Format(suit.DurationMinuteFormatTxt, minute);
				control.LiberationKeyDurationTime.SetText(text);
			}

			int level = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
			foreach (WornSlot slot in Logic.Static.Entity.User.Property.Suit.SlotTree.Values)
			{
				if (slot.Item.Base.Flyweight.Equip.Null || slot.Item.Base.Flyweight.Equip.Level <= level)
					continue;
				SuitSlot slotControl = control.GetEquipGroupSlot(slot.Item.Base.Flyweight.Equip.Parts.Code.Value, slot.Offset);
				if (null != slotControl && null != slotControl.LiberationKeyIcon)
					slotControl.LiberationKeyIcon.Enable();
			}
		}

		public static void OffUILiberationKye()
		{
			var control = GetControl();
			if (null == control)
				return;

			control.LiberationKey.SetActive(false);
			foreach (var objectSlot in control.EquipGroupSet.arrObj)
			{
				SuitSlot slotControl = objectSlot.GetComponent<SuitSlot>();
				if (null != slotControl && null != slotControl.LiberationKeyIcon)
					slotControl.LiberationKeyIcon.Disable();
			}
		}

		// The player's buff whose options lower the equipment level.
		private static NGameObject.NObject.NField.NAgent.BuffManager.Buff FindLiberationKeyBuff()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field.PC || null == field.PC.BuffManager)
				return null;

			foreach (NGameObject.NObject.NField.NAgent.BuffManager.Buff buff in field.PC.BuffManager.BuffList)
			{
				if (null == buff.LogicBuff || null == buff.LogicBuff.StackFlyweight)
					continue;
				foreach (var process in buff.LogicBuff.StackFlyweight.ProcesssElements)
				{
					foreach (var each in process.Option.IntegerList)
					{
						if (0 != each.Value && (int)Logic.NTable.NSubFlyweight.Option.Type.EInteger.DecreaseEquipLevel == each.Index)
							return buff;
					}
				}
			}
			return null;
		}
	}
}
