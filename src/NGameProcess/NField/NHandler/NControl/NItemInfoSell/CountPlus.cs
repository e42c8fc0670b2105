/*
 * Raises the item info popup's sell count by one on release, capped at the focused item's stack
 * count.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoSell
{
	using Logic.NFeature;
	using NBase;
	using NBase.NObject;
	using NGameObject;
	using NGameObject.NObject;
	using Static = NGameObject.NObject.Static;

	public class CountPlus : IHandler
	{
		public CountPlus()
		{
		}

		public void OnDown()
		{
		}

		public void OnLongDown()
		{
		}

		public void OnHover()
		{
		}

		public void OnUp()
		{
			Item focusItem = Static.Instance.Field.ItemInfoPopup.FocusItem;
			// The stack count comes from Item.GetStackCount and is the upper bound for SellCount.
			int stackCount = Item.GetStackCount(focusItem);
			// Once SellCount reaches the cap it stays there. For example, with a stack of 5, a
			// press at 5 changes nothing.
			if (Static.Instance.Field.ItemInfoPopup.SellCount == stackCount)
			{
				return;
			}
			Static.Instance.Field.ItemInfoPopup.SellCount++;
			int num = Static.Instance.Field.ItemInfoPopup.SellCount * focusItem.Base.Flyweight.SellPrice;
		}
	}
}
