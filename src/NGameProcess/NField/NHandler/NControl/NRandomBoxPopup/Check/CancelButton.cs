/*
 * Closes the random box check popup without using the box: it unloads the popup resource and
 * clears the field reference so other code sees the popup as closed.
 */
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NRandomBoxPopup.Check
{
	public class CancelButton : NBase.NObject.IHandler
	{
		public CancelButton()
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
			NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
			Loader<NGameObject.NObject.NField.NControl.RandomBoxCheckPopup>.Unload(
					field.RandomBoxCheckPopup);
			field.RandomBoxCheckPopup = null;
		}
	}
}
