/*
 * Handles release on the disassemble use button: it reads the current field's DisassembleItem and
 * opens one of two popups, each loaded through the UI loader with a completion callback. A
 * negative lackMetho opens a fail popup whose text states the shortfall, and any other value opens
 * a confirm popup bound to the item's LogicItem. Each load-complete callback checks that the
 * loaded control is the one stored on the field, attaches button handlers and enables the control.
 */
namespace NGameProcess.NField.NHandler.NControl.NDisassemble.NUse
{
	public class Use : NBase.NObject.IHandler
	{
		public Use(){}

		public void OnDown(){}
		public void OnLongDown(){}
		public void OnHover(){}
		public void OnUp()
		{
			NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;

			// While a confirm popup is still referenced on the field, a second release does
			// nothing, so only one confirm popup is open at a time.
			if (null != objectField.DisassembleConfirmPopup)
			{
				return;
			}

			// A negative value is the amount missing; zero or above lets the disassembly go ahead.
			long lackMetho = objectField.DisassembleItem.lackMetho;

			if (0 > lackMetho)
			{
				string message = string.Empty;

				if (0 > lackMetho)
				{
					message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("Disassemble_FailPopup_Desc");
					// The shortfall is shown as a positive number, for example lackMetho -300
					// fills the message's placeholder with 300.
					message = string.Format(message, lackMetho * -1);
				}

				// The message is stored on the popup object so that
				// LoadCompleteDisassembleFailPopup can copy it into the Desc text.
				objectField.DisassembleFailPopup = NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.DisassembleFailPopup>.Load(LoadCompleteDisassembleFailPopup);
				objectField.DisassembleFailPopup.FailMessage = message;
			}
			else
			{
				objectField.DisassembleConfirmPopup = NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.DisassembleConfirmPopup>.Load(LoadCompleteDisassembleConfirmPopup);
				objectField.DisassembleConfirmPopup.LogicItem = objectField.DisassembleItem.LogicItem;
			}
		}

		static void LoadCompleteDisassembleConfirmPopup(NGameObject.NObject.NField.NControl.DisassembleConfirmPopup objectControl)
		{
			NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;

			// The callback works on the field's stored popup, so this asserts that it and the
			// loaded control are the same object.
			Swift.Infra.Trace.Assert(objectControl == objectField.DisassembleConfirmPopup);

			objectField.DisassembleConfirmPopup.Control.Btn_Confirm.Handler = new NHandler.NControl.NDisassemble.NConfirm.Use();
			objectField.DisassembleConfirmPopup.Control.Btn_Cancel.Handler = new NHandler.NControl.NDisassemble.NConfirm.Close();

			objectField.DisassembleConfirmPopup.Control.Enable(true);
		}

		static void LoadCompleteDisassembleFailPopup(NGameObject.NObject.NField.NControl.DisassembleFailPopup objectControl)
		{
			NGameObject.NObject.Field objectField = NGameObject.NObject.Static.Instance.Field;

			Swift.Infra.Trace.Assert(objectControl == objectField.DisassembleFailPopup);

			objectField.DisassembleFailPopup.Control.Btn_Confirm.Handler = new NHandler.NControl.NDisassemble.NFail.Close();
			objectField.DisassembleFailPopup.Control.Desc.SetText(objectField.DisassembleFailPopup.FailMessage);

			objectField.DisassembleFailPopup.Control.Enable(true);
		}
	}
}
