/*
 * Closes the random box result popup. If a shine sound is playing it is stopped first, and then
 * the popup is unloaded and its field reference cleared.
 */
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NRandomBoxPopup.Result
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
			// The sound is stopped and its reference dropped explicitly before the popup itself is
			// unloaded.
			if (field.RandomBoxResultPopup.Control.ShineSound != null)
			{
				field.RandomBoxResultPopup.Control.ShineSound.Stop();
				field.RandomBoxResultPopup.Control.ShineSound = null;
			}
			Loader<NGameObject.NObject.NField.NControl.RandomBoxResultPopup>.Unload(
					field.RandomBoxResultPopup);
			field.RandomBoxResultPopup = null;
		}
	}
}
