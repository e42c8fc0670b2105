/*
 * Sells the focused item at the popup's sell count. A count equal to the whole stack sends a
 * total-sale command. Any other count sends an amount sale and then closes and unloads the popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoSell
{
	using Logic.NFeature;
	using Logic.NPerform;
	using Logic.NPerform.NGame.NItem;
	using NBase;
	using NBase.NObject;
	using NGameObject;
	using NGameObject.NObject;
	using NGameObject.NObject.NField;
	using NGameProcess.NField.NFunction.NResource.NUI;
	using Static = NGameObject.NObject.Static;

	public class Sell : IHandler
	{
		public Sell()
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
			ulong itemNo = focusItem.Base.ItemNo;
			// SellCount is narrowed to ushort for the amount command.
			ushort stackAmount = (ushort)Static.Instance.Field.ItemInfoPopup.SellCount;
			ICommand command;
			// For example, with a stack of 10, a count of 10 sends CQ_SellTotal, while a count of
			// 4 sends CQ_SellAmount with 4.
			if (stackAmount == Item.GetStackCount(focusItem))
			{
				command = new CQ_SellTotal(itemNo);
				command.Execute();
			}
			else
			{
				command = new CQ_SellAmount(itemNo, stackAmount);
				command.Execute();
				// Only the partial-sale branch resets the count and focus, then disables and
				// unloads the popup.
				Static.Instance.Field.ItemInfoPopup.SellCount = 0;
				Static.Instance.Field.ItemInfoPopup.FocusItem = null;
				Static.Instance.Field.ItemInfoPopup.Control.Disable();
				NGameObject.NObject.Field field = Static.Instance.Field;
				Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
				field.ItemInfoPopup = null;
			}
		}
	}
}
