/*
 * Cancel handler for the scroll confirm popup. On release it returns control to the scroll window
 * by re-enabling UseButton and disabling UseCloseButton, which undoes what NUse.Use set, then
 * unloads the popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NPotentialScroll.NConfirm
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
			NGameObject.NObject.NField.NControl.PotentialScroll potentialScroll = instance.PotentialScroll;
			NGameObject.NControl.PotentialScroll control = potentialScroll.Control;
			control.UseButton.Enable();
			control.UseCloseButton.Disable();

			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.PotentialScrollConfirmPopup>.Unload(instance.PotentialScrollConfirmPopup);
			// Clearing the field matters, because NUse.Use will not open a new popup while this
			// field is non-null.
			instance.PotentialScrollConfirmPopup = null;
		}
	}
}
