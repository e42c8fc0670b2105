/*
 * Closes the stamp item-select window on release by unloading it and clearing the field's
 * reference, so the shared field no longer points at an unloaded window.
 */
namespace NGameProcess.NField.NHandler.NControl.NPotentialStamp.NItemSelect
{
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
			NGameObject.NObject.Field instance = NGameObject.NObject.Static.Instance.Field;

			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialStampItemSelect>.Unload(instance.PotentialStampItemSelect);
			instance.PotentialStampItemSelect = null;
		}
	}
}
