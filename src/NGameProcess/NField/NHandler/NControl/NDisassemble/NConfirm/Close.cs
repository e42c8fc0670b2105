/*
 * Closing the disassemble confirm popup unloads it through the Loader for its type and then sets
 * Field.DisassembleConfirmPopup to null, so the field no longer refers to the unloaded popup.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NDisassemble.NConfirm
{
    public class Close : IHandler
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
            Field field = Static.Instance.Field;

            Loader<NGameObject.NObject.NField.NControl.DisassembleConfirmPopup>.Unload(field.DisassembleConfirmPopup);
            field.DisassembleConfirmPopup = null;
        }
    }
}
