/*
 * Confirms a newer disassembly. When CheckUnique is true, a warning popup opens and the confirm
 * popup stays open. Otherwise the confirm popup closes and the request is sent.
 */
namespace NGameProcess.NField.NHandler.NControl.NDisassembleNew.NConfirm
{
	public class Confirm : NBase.NObject.IHandler
	{
		public Confirm() { }

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }
		public void OnUp()
		{
			if( NFunction.Disassemble.CheckUnique() )
			{
				NFunction.Disassemble.OpenWarningPopup();
			}
			else
			{
				// The confirm popup is closed before Send runs.
				NFunction.Disassemble.CloseConfirmPopup();
				NFunction.Disassemble.Send();
			}
		}
	}
}
