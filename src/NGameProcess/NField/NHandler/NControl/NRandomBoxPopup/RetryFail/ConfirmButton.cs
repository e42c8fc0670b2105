/*
 * Closes the random box retry fail popup by unloading its resource and clearing the field
 * reference.
 */
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NRandomBoxPopup.RetryFail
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
			Loader<NGameObject.NObject.NField.NControl.RandomBoxRetryFailPopup>.Unload(
					field.RandomBoxRetryFailPopup);
			field.RandomBoxRetryFailPopup = null;
		}
	}
}
