/*
 * Closes the scroll window on release by unloading it and clearing the field's reference. Both
 * CloseButton and UseCloseButton use this handler.
 */
namespace NGameProcess.NField.NHandler.NControl.NPotentialScroll.NUse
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

			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialScroll>.Unload(instance.PotentialScroll);
			instance.PotentialScroll = null;
		}
	}
}
