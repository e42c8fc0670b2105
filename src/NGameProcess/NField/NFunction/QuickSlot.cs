namespace NGameProcess.NField.NFunction
{
	using System.Collections.Generic;
	using EQuickSlotPlace = Logic.NTable.NFlyweight.NItem.Item.EQuickSlotPlace;

	/// <summary>
	/// Quick slot rules.
	/// </summary>
	public static class QuickSlot
	{
		public static class Item
		{
			/// <summary>
			/// An item goes on a quick slot only when the slot accepts the item's place; code is
			/// then the system message telling why not.
			/// </summary>
			public static bool IsRegistable(List<EQuickSlotPlace> conditions, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight target, out string code)
			{
				code = string.Empty;
				if (EQuickSlotPlace.None == target.QuickSlotPlace || null == conditions || false == conditions.Contains(target.QuickSlotPlace))
					code = "QuickSlot_CantRegistItem";
				return string.IsNullOrEmpty(code);
			}
		}
	}
}
