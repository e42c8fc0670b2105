/*
 * Lowers the item info popup's sell count by one on release. It stops at 1 and does nothing when
 * no item is focused.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoSell
{
	using Logic.NFeature;
	using NBase;
	using NBase.NObject;
	using NGameObject;
	using NGameObject.NObject;
    using Static = NGameObject.NObject.Static;

    public class CountMinus : IHandler
	{
		private const int LIMIT_MIN_COUNT = 1;

		public CountMinus()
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
			if (focusItem == null)
			{
				return;
			}
			// The count never goes below 1 here. For example, 2 drops to 1, and a further press
			// leaves it at 1.
			if (Static.Instance.Field.ItemInfoPopup.SellCount == 1)
			{
				return;
			}
			Static.Instance.Field.ItemInfoPopup.SellCount--;
		}
	}
}
