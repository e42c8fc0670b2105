namespace NGameProcess.NField.NFunction
{
	using LogicUser = Logic.NFeature.User;

	/// <summary>
	/// Offers to equip at once an item in the bag that does better than the one worn in its part:
	/// the field's quick equip manager keeps the best such item of each part and the main
	/// interface shows them one after the other.
	/// </summary>
	public static class QuickEquipManager
	{
		/// <summary>
		/// Takes the item as the candidate of its part when the player may wear it and its main
		/// abilities come out ahead of the worn ones (the overall is the abilities up less those down).
		/// </summary>
		public static void Insert(Logic.NFeature.Item item)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.QuickEquipManager)
				return;

			var flyweight = item.Base.Flyweight;
			if (flyweight.Equip.Null)
				return;

			LogicUser user = Logic.Static.Entity.User;
			if (user.Property.Player.Level.Level.Index.Value < flyweight.Equip.Level)
				return;
			if (false == flyweight.Equip.JobSet.IsInclude(user.Property.Player.Job, flyweight))
				return;
			if (null != flyweight.Equip.GenderRef && false == flyweight.Equip.GenderRef.Equals(user.Property.Player.Gender))
				return;

			CompareAbility.AbilityObject ability;
			CompareAbility.SetAbilityCompareInfo(out ability, flyweight, item);
			if (false == ability.Exist)
				return;

			int overall = 0;
			foreach (CompareAbility.AbilityObject.AblilityData data in ability.AbilityList)
			{
				overall += data.Value.StartsWith("+") ? 1 : -1;
			}
			if (overall <= 0)
				return;

			field.QuickEquipManager.Insert(item, ability, overall);
		}

		/// <summary>
		/// The item leaves the bag: it is no longer offered.
		/// </summary>
		public static void Remove(Logic.NFeature.Item item)
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.QuickEquipManager || item.Base.Flyweight.Equip.Null)
				return;

			NGameObject.NObject.NField.QuickEquipManager.ComparedInfo info = field.QuickEquipManager.GetInfo(item.Base.Flyweight.Equip.Parts);
			if (null != info && info.Item == item)
				field.QuickEquipManager.Remove(info);
		}

		/// <summary>
		/// Compares the whole bag anew, after the worn equipment changed.
		/// </summary>
		public static void Update()
		{
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			if (null == field || null == field.QuickEquipManager)
				return;

			field.QuickEquipManager.Clear();
			foreach (Logic.NFeature.Item item in Logic.Static.Entity.User.Bag.ItemTree.Values)
			{
				if (false == item.Base.Flyweight.Equip.Null)
					Insert(item);
			}
		}
	}
}
