/*
 * Handles the disassemble-all button of the newer disassemble screen by checking the list and the
 * user's money, then opening either a confirm popup or a fail popup through NFunction.Disassemble.
 */
namespace NGameProcess.NField.NHandler.NControl.NDisassembleNew
{
	public class DisassembleAll : NBase.NObject.IHandler
	{
		public DisassembleAll() { }

		public void OnDown() { }
		public void OnLongDown() { }
		public void OnHover() { }
		public void OnUp()
		{
			NGameObject.NObject.Field fieldObject = NGameObject.NObject.Static.Instance.Field;

			// When the button's Basic object is active, the handler treats the list as empty,
			// shows the empty-list system message and stops.
			if (fieldObject.DisassembleNew.Control.DisassembleButton.Basic.activeSelf)
			{
				NFunction.NUI.SystemMessage.Notify("Disassemble_Empty_List");
				return;
			}

			// For example, Money 1000 against TotalMetho 1200 gives -200, so the fail popup states
			// 200; exactly enough money gives 0 and opens the confirm popup.
			long lackMetho = Logic.Static.Entity.User.Bag.Money - fieldObject.DisassembleNew.Control.TotalMetho;

			if (0 <= lackMetho)
			{
				NFunction.Disassemble.OpenConfirmPopup();
			}
			else
			{
				string message = string.Empty;
				message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Disassemble_FailPopup_Desc");
				message = string.Format(message, lackMetho * -1);

				NFunction.Disassemble.OpenFailPopup(message);
			}
		}
	}
}
