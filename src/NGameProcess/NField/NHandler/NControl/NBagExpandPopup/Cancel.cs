/*
 * Dismisses the bag-expand popup on release by unloading it through the UI loader and clearing the
 * field's reference; no request is sent.
 */
namespace NGameProcess.NField.NHandler.NControl.NBagExpandPopup
{
	using NGameObject.NObject;
	using NGameObject.NObject.NField.NControl;
	using NGameProcess.NField.NFunction.NResource.NUI;

	public class Cancel : NBase.NObject.IHandler
	{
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
			NGameObject.NObject.Field field = (NGameObject.NObject.Field)Static.Instance.Field;

			Loader<BagExpandPopup>.Unload(field.BagExpandPopup);
			field.BagExpandPopup = null;
		}
	}
}
