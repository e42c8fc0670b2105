using System.Collections.Generic;

namespace NGameProcess.NField.NFunction
{
	/// <summary>
	/// Helpers the field's functions share: money text, and the items with a usage period.
	/// </summary>
	public static class Common
	{
		/// <summary>
		/// 1234567 is shown as "1,234,567".
		/// </summary>
		public static string FormatMoneyType(ulong money)
		{
			return money.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The same for a number that may carry a colour tag before it: "[777777]12345" gives
		/// "[777777]12,345". Text without digits at its end is returned as it is.
		/// </summary>
		public static string FormatMoneyType(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;

			int start = text.Length;
			while (0 < start && char.IsDigit(text[start - 1]))
				--start;
			ulong money;
			if (start == text.Length || false == ulong.TryParse(text.Substring(start), out money))
				return text;

			return text.Substring(0, start) + FormatMoneyType(money);
		}

		// The bag's items of the kind that are still usable.
		private static IEnumerable<Logic.NFeature.Item> UsableItems(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
		{
			if (null == flyweight)
				yield break;

			foreach (Logic.NFeature.Item item in Logic.Static.Entity.User.Bag.ItemTree.Values)
			{
				if (item.Base.Flyweight != flyweight)
					continue;
				if (null != item.Period && item.Period.IsExpire)
					continue;
				yield return item;
			}
		}

		/// <summary>
		/// How many of the kind the bag holds, expired ones left out.
		/// </summary>
		public static int GetPeriodItemStackCount(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
		{
			int count = 0;
			foreach (Logic.NFeature.Item item in UsableItems(flyweight))
				count += Logic.NFeature.Item.GetStackCount(item);
			return count;
		}

		/// <summary>
		/// The item of the kind to use first: the one whose period ends soonest, items without an
		/// end last. Null when none is usable.
		/// </summary>
		public static Logic.NFeature.Item GetPriorityPeriodItem(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
		{
			Logic.NFeature.Item priority = null;
			foreach (Logic.NFeature.Item item in UsableItems(flyweight))
			{
				if (null == priority || EndTime(item) < EndTime(priority))
					priority = item;
			}
			return priority;
		}

		private static System.DateTime EndTime(Logic.NFeature.Item item)
		{
			if (null == item.Period || item.Period.IsInfinite)
				return System.DateTime.MaxValue;
			return item.Period.EndTime;
		}
	}
}
