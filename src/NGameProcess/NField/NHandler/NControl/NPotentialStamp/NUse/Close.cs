/*
 * Closes the stamp window on release by unloading it and clearing the field's reference, so a new
 * stamp window can be loaded later.
 */
namespace NGameProcess.NField.NHandler.NControl.NPotentialStamp.NUse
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

			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialStamp>.Unload(instance.PotentialStamp);
			instance.PotentialStamp = null;
		}
	}
}
