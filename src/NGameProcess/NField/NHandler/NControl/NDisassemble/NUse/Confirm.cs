/*
 * Confirming on the disassemble item panel unloads it and clears Field.DisassembleItem, the same
 * steps as the panel's Close handler, so a later list selection can load a new panel.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NDisassemble.NUse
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

            Loader<NGameObject.NObject.NField.NControl.DisassembleItem>.Unload(field.DisassembleItem);
            field.DisassembleItem = null;
        }
    }
}
