/*
 * Handler for the stamp window's confirm button. On release it unloads the window and clears the
 * field, the same steps NUse.Close takes.
 */
namespace NGameProcess.NField.NHandler.NControl.NPotentialStamp.NUse
{
	public class Confirm : NBase.NObject.IHandler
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
