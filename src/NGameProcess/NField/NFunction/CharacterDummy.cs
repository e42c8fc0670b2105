namespace NGameProcess.NField.NFunction
{
	using NGameObject.NObject.NField.NEffect.NDummySetItemData;

	/// <summary>
	/// Set-item effects of the preview characters (cristal shop, user select, expedition ranking).
	/// </summary>
	public static class CharacterDummy
	{
		/// <summary>
		/// Picks the set effect of the highest Order among the visible sets whose tier is reached,
		/// keeps it on the draw data and loads its effects on the dummy creature.
		/// </summary>
		public static void UpdateSetItemsEffect(ControlType controlType, DrawData drawData)
		{
			ClientLogic.Table.NFlyweight.NItem.SetEffect.Flyweight selected = null;
			foreach (var pair in drawData.SetItemsTree)
			{
				if (false == pair.Value.VisibleEffect)
					continue;

				// Tiers are sorted by rising condition; the last one reached applies.
				int validCount = pair.Value.GetCount();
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

			drawData.SetEffectFlyweight = selected;
			if (null == selected || null == drawData.Creature)
				return;

			ulong tick = Logic.Static.Entity.ServerTick;
			// The dummy stands still: its normal and stand effects both show.
			if (null != selected.Normal.Effect)
				EffectNew.DummySetItemLoad(tick, controlType, drawData, false, selected.Normal.Effect, selected);
			if (null != selected.Stand.Effect)
				EffectNew.DummySetItemLoad(tick, controlType, drawData, false, selected.Stand.Effect, selected);
			foreach (var element in selected.Random.EffectElements)
			{
				if (null != element.Effect)
					EffectNew.DummySetItemLoad(tick, controlType, drawData, true, element.Effect, selected);
			}
		}
	}
}
