/*
 * Accepts the warning: both popups close and then the disassembly request is sent.
 */
namespace NGameProcess.NField.NHandler.NControl.NDisassembleNew.NWarning
{
	public class Confirm : NBase.NObject.IHandler
	{
		public Confirm() { }

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }
		public void OnUp()
		{
			NFunction.Disassemble.CloseWarningPopup();
			NFunction.Disassemble.CloseConfirmPopup();
			// Send runs after both popups are closed, matching the order used by the confirm
			// handler's direct path.
			NFunction.Disassemble.Send();
		}
	}
}
