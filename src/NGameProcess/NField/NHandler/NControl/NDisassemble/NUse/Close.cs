/*
 * Closing the disassemble item panel unloads it and clears Field.DisassembleItem; the list Select
 * handler returns early while that field is set, so the clear is what lets another item be chosen.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NDisassemble.NUse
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

            Loader<NGameObject.NObject.NField.NControl.DisassembleItem>.Unload(field.DisassembleItem);
            field.DisassembleItem = null;
        }
    }
}
