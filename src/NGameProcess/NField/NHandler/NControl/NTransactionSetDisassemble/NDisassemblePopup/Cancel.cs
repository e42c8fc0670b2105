/*
 * Releasing the button closes the disassembly confirmation popup without disassembling. Resetting
 * field.DisassemblePopup to null reopens the null guard in Disassemble.OnUp, so the popup can be
 * loaded again.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetDisassemble.NDisassemblePopup {
    using NBase.NObject;

    using NGameObject.NObject;
    using NGameObject.NObject.NField.NControl;

    using NGameProcess.NField.NFunction.NResource.NUI;

    // Popup의 Handler
    public class Cancel : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp() {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Loader<DisassemblePopup>.Unload(field.DisassemblePopup);
            field.DisassemblePopup = null;
        }
    }
}
