/*
 * Closes the bag metho popup on release: OnUp unloads it through the UI loader and clears the
 * field's reference, while the other callbacks do nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NBagMethoPopup
{
	using NGameObject.NObject;
	using NGameObject.NObject.NField.NControl;
	using NGameProcess.NField.NFunction.NResource.NUI;

	public class Close : NBase.NObject.IHandler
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

			Loader<BagMethoPopup>.Unload(field.BagMethoPopup);
			field.BagMethoPopup = null;
		}
	}
}
