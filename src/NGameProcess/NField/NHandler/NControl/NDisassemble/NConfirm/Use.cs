/*
 * The use button of the disassemble confirm popup does on release the same as that popup's Close
 * handler: the popup is unloaded through Loader and Field.DisassembleConfirmPopup is set to null.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NDisassemble.NConfirm
{
    public class Use : IHandler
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
