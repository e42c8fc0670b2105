/*
 * Closes the royal style result popup by unloading its resource and clearing the field reference.
 */
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NRandomBoxPopup.RoyalStyleResult
{
	public class ConfirmButton : NBase.NObject.IHandler
	{
		public ConfirmButton()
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
			Loader<NGameObject.NObject.NField.NControl.RoyalStyleResultPopup>.Unload(
					field.RoyalStyleResultPopup);
			field.RoyalStyleResultPopup = null;
		}
	}
}
