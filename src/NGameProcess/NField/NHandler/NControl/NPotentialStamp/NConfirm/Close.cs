/*
 * Cancel handler for the stamp confirm popup. It unloads the popup and clears the field so
 * NUse.Use can open a new one, and it leaves the stamp window's buttons as they are.
 */
namespace NGameProcess.NField.NHandler.NControl.NPotentialStamp.NConfirm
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
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialStampConfirmPopup>.Unload(instance.PotentialStampConfirmPopup);
			instance.PotentialStampConfirmPopup = null;
		}
	}
}
