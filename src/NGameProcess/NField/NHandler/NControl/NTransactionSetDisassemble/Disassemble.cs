/*
 * Clicking the disassemble button opens a confirmation popup for the item selected on the
 * disassembly screen. OnUp stops if no item is selected or a popup is already held. Otherwise it
 * stores the loader's handle in field.DisassemblePopup. Either load callback then attaches Confirm
 * and Cancel to the popup's buttons, enables it and shows the disassembly screen's Metho value as
 * the price. The raw-asset callback also applies the UI font.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetDisassemble {
    using UnityEngine;

    using NBase.NObject;

    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameObject.NObject.NField.NControl;
    using NGameObject.NResource;

    using NGameProcess.NField.NFunction.NResource.NUI;

    // Botton의 Handler
    public class Disassemble : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp() {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // With no item selected there is nothing to price, so the press is ignored.
            // field.Disassemble must already be loaded, because its Control is read without a null
            // check.
            if(null == field.Disassemble.Control.disassemble.SelectedItem) {
                return;
            }
            
            if(null != field.DisassemblePopup) {
                return;
            }
            // The handle is stored before loading finishes, so a second press during the load hits
            // the guard above.
            field.DisassemblePopup = Loader<DisassemblePopup>.Load(this.LoadComplete);
        }
        
        public void LoadComplete(DisassemblePopup objectControl) {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The callback must belong to the popup the field still holds. An unload or
            // replacement during the load breaks this.
            Swift.Infra.Trace.Assert(objectControl == field.DisassemblePopup);
            field.DisassemblePopup.Control.Btn_Confirm.Handler = new NDisassemblePopup.Confirm();
            field.DisassemblePopup.Control.Btn_Cancel.Handler = new NDisassemblePopup.Cancel();
            field.DisassemblePopup.Control.Enable(true);
            // The price is read when loading completes, not when the button was pressed.
            field.DisassemblePopup.Control.Price.SetText(field.Disassemble.Control.disassemble.Metho.ToString(), false);
        }
        
        public void LoadComplete(UnityEngine.Object obj, IContext context) {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The object is registered through LoadCompleteUI before DisassemblePopup is read. The
            // font is applied at the end.
            field.LoadCompleteUI(obj, context);
            field.DisassemblePopup.Control.Enable(true);
            field.DisassemblePopup.Control.Price.SetText(field.Disassemble.Control.disassemble.Metho.ToString(), false);
            field.DisassemblePopup.Control.Btn_Confirm.Handler = new NDisassemblePopup.Confirm();
            field.DisassemblePopup.Control.Btn_Cancel.Handler = new NDisassemblePopup.Cancel();
            
            NControl.Common.SetFont(field.DisassemblePopup.Control);
        }
    }
}
