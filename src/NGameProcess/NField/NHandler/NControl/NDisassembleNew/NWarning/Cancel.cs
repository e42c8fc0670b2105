/*
 * Backs out from the warning: both the warning popup and the confirm popup under it are closed,
 * and nothing is sent.
 */
namespace NGameProcess.NField.NHandler.NControl.NDisassembleNew.NWarning
{
	public class Cancel : NBase.NObject.IHandler
	{
		public Cancel() { }

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }
		public void OnUp()
		{
			NFunction.Disassemble.CloseWarningPopup();
			NFunction.Disassemble.CloseConfirmPopup();
		}
	}
}
