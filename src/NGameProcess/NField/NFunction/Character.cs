namespace NGameProcess.NField.NFunction
{
	using System.Collections.Generic;
	using PotionSlot = NGameObject.NControl.NMainInterface.PotionSlot;

	/// <summary>
	/// The player's own slots on the main interface (potions, ride) and the set-item effect a
	/// character wears in the field.
	/// </summary>
	public static class Character
	{
		// The set effect last shown on each agent, so a refresh with the same sets loads nothing anew.
		private static readonly Dictionary<NGameObject.NObject.NField.Agent, ClientLogic.Table.NFlyweight.NItem.SetEffect.Flyweight> setEffectTree
			= new Dictionary<NGameObject.NObject.NField.Agent, ClientLogic.Table.NFlyweight.NItem.SetEffect.Flyweight>();

		/// <summary>
		/// The most money the bag may hold at the player's level.
		/// </summary>
		public static int GetBagMoneyMaxLimit()
		{
			return Logic.Static.Entity.User.Property.Player.Level.Level.AssetLimit.Bag.Metho.Value;
		}

		/// <summary>
		/// Whether the bag holds an item the slot's conditions take.
		/// </summary>
		public static bool ExistRegistablePotion(PotionSlot slot)
		{
			foreach (var pair in Logic.Static.Entity.User.Bag.SortTree)
			{
				if (0 < pair.Value.ItemCount && slot.Conditions.Contains(pair.Key.QuickSlotPlace))
					return true;
			}
			return false;
		}

		private static NGameObject.NControl.NMainInterface.ControlContainer GetContainer()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.MainInterface || null == field.MainInterface.Control)
				return null;
			return field.MainInterface.Control.ControlContainer;
		}

		/// <summary>
		/// Draws every potion slot from the quick slot: a registered item still in the bag shows
		/// with its count, any other slot shows empty, marked when the bag has something for it.
		/// </summary>
		public static void RefreshPotionSlot()
		{
			var container = GetContainer();
			if (null == container)
				return;

			foreach (var tree in new[] { container.PotionSlotTree, container.PotionSlotViewTree })
			{
				foreach (KeyValuePair<byte, PotionSlot> pair in tree)
				{
					Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight;
					Logic.NFeature.NProperty.Bag.Sort sort;
					if (Logic.Static.Entity.User.QuickSlot.ItemTree.TryGetValue(pair.Key, out itemFlyweight)
						&& Logic.Static.Entity.User.Bag.SortTree.TryGetValue(itemFlyweight, out sort)
						&& 0 < sort.ItemCount)
					{
						var clientFlyweight = itemFlyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
						pair.Value.ShowActiveSet(clientFlyweight.IconName, sort.StackCount);
						continue;
					}
					pair.Value.ShowInActiveSet(ExistRegistablePotion(pair.Value));
				}
			}
		}

		/// <summary>
		/// Marks the empty potion slots for which the bag holds something to register.
		/// </summary>
		public static void RefreshPotionRegistMark()
		{
			var container = GetContainer();
			if (null == container)
				return;

			foreach (var tree in new[] { container.PotionSlotTree, container.PotionSlotViewTree })
			{
				foreach (KeyValuePair<byte, PotionSlot> pair in tree)
				{
					bool empty = false == Logic.Static.Entity.User.QuickSlot.ItemTree.ContainsKey(pair.Key);
					pair.Value.RegistIcon.SetActive(empty && ExistRegistablePotion(pair.Value));
				}
			}
		}

		/// <summary>
		/// With no ride worn, the ride slot is marked when the bag holds one; chairs are no ride.
		/// </summary>
		public static void RefreshRideSlotRegistMark()
		{
			var container = GetContainer();
			if (null == container)
				return;

			foreach (var slot in Logic.Static.Entity.User.Property.Suit.SlotTree.Values)
			{
				var vehicle = slot.Item.Base.Flyweight.Vehicle;
				if (false == vehicle.Null && false == vehicle.Chair)
					return;
			}

			bool exist = false;
			foreach (var pair in Logic.Static.Entity.User.Bag.SortTree)
			{
				if (0 < pair.Value.ItemCount && false == pair.Key.Vehicle.Null && false == pair.Key.Vehicle.Chair)
				{
					exist = true;
					break;
				}
			}
			container.RideSlot.ShowInActiveSet(exist);
		}

		/// <summary>
		/// Shows the set effect of the highest Order among the agent's visible sets whose tier is
		/// reached by valid pieces.
		/// </summary>
		public static void UpdateSetItemsEffect(NGameObject.NObject.NField.Agent agent)
		{
			if (null == agent || null == agent.LogicAgent || null == agent.Creature)
				return;

			ClientLogic.Table.NFlyweight.NItem.SetEffect.Flyweight selected = null;
			foreach (var pair in agent.LogicAgent.Property.Suit.SetItemsTree)
			{
				if (false == pair.Value.VisibleEffect)
					continue;

				int validCount = pair.Value.GetValidCount();
				Logic.NTable.NFlyweight.NItem.SetItems.BinaryCombinationElement reached = null;
				foreach (var element in pair.Key.Combination)
				{
					if (validCount < element.Condition)
						break;
					reached = element;
				}
				if (null == reached || null == reached.SetEffect)
					continue;

				var setEffect = ClientLogic.Table.NFlyweight.NItem.SetEffect.Static.Instance.Container.SearchIndex(reached.SetEffect.Index.Value);
				if (null == setEffect || 0 == setEffect.Order.Value)
					continue;
				if (null == selected || selected.Order.Value < setEffect.Order.Value)
					selected = setEffect;
			}

			ClientLogic.Table.NFlyweight.NItem.SetEffect.Flyweight shown;
			setEffectTree.TryGetValue(agent, out shown);
			if (shown == selected)
				return;
			setEffectTree[agent] = selected;
			if (null == selected)
				return;

			ulong tick = Logic.Static.Entity.ServerTick;
			if (null != selected.Normal.Effect)
				EffectNew.SetItemLoad(tick, agent, false, false, selected.Normal.Effect, selected);
			if (null != selected.Stand.Effect)
				EffectNew.SetItemLoad(tick, agent, true, false, selected.Stand.Effect, selected);
			foreach (var element in selected.Random.EffectElements)
			{
				if (null != element.Effect)
					EffectNew.SetItemLoad(tick, agent, true, true, element.Effect, selected);
			}
		}
	}
}
