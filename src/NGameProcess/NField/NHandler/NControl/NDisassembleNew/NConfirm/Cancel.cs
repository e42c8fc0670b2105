/*
 * Closes the newer disassemble confirm popup by unloading it through the UI loader and clearing
 * the field's reference to it.
 */
namespace NGameProcess.NField.NHandler.NControl.NDisassembleNew.NConfirm
{
	public class Cancel : NBase.NObject.IHandler
	{
		public Cancel() { }

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }
		public void OnUp()
		{
			NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;

			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.DisassembleNewConfirmPopup>.Unload(objectField.DisassembleNewConfirmPopup);
			// The reference is cleared after unloading, so a later null check on the field sees no
			// open confirm popup.
			objectField.DisassembleNewConfirmPopup = null;
		}
	}
}
