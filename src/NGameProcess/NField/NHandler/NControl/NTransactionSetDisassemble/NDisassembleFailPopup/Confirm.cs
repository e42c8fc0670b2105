/*
 * Releasing the button closes the disassembly-failure popup. The popup is unloaded and
 * field.DisassembleFailPopup is set to null, so the field no longer refers to an unloaded object.
 */
namespace NGameProcess.NField.NHandler.NControl.NTransactionSetDisassemble.NDisassembleFailPopup {
    using NBase.NObject;

    using NGameObject.NObject;
    using NGameObject.NObject.NField.NControl;

    using NGameProcess.NField.NFunction.NResource.NUI;

    public class Confirm : IHandler {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp() {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Loader<DisassembleFailPopup>.Unload(field.DisassembleFailPopup);
            field.DisassembleFailPopup = null;
        }
    }
}
