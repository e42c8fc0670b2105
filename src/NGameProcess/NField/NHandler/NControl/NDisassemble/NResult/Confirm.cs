/*
 * Confirming the disassemble result unloads the result popup through Loader and sets
 * Field.DisassembleItemResult to null, with the down, long-down and hover events left empty.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NDisassemble.NResult
{
    public class Confirm : IHandler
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

            Loader<NGameObject.NObject.NField.NControl.DisassembleItemResult>.Unload(field.DisassembleItemResult);
            field.DisassembleItemResult = null;
        }
    }
}
