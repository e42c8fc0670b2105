/*
 * Closes the item info popup for selling without selling anything. It zeroes the sell count,
 * clears the focused item, disables the control, unloads the popup, and drops the field's
 * reference to it.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoSell
{
	using Logic.NFeature;
	using NBase;
	using NBase.NObject;
	using NGameObject;
	using NGameObject.NControl;
	using NGameObject.NObject;
	using NGameObject.NObject.NField;
	using NGameProcess.NField.NFunction.NResource.NUI;
	using Static = NGameObject.NObject.Static;

	public class Cancel : IHandler
	{
		public Cancel()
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
			Field field = Static.Instance.Field;
			// State is reset before the unload, while the popup is still reachable.
			field.ItemInfoPopup.SellCount = 0;
			field.ItemInfoPopup.FocusItem = null;
			field.ItemInfoPopup.Control.Disable();
			NGameObject.NObject.Field field2 = Static.Instance.Field;
			Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field2.ItemInfoPopup);
			// Nulling the reference lets other code treat the popup as closed.
			field2.ItemInfoPopup = null;
		}
	}
}
