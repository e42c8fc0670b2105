/*
 * Closing the disassemble item list unloads it and nulls Field.DisassembleItemSelect; the NUse
 * Change handler loads a new list into that field when the player goes back to choosing.
 */
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using NBase.NObject;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NDisassemble.NItemSelect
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

            Loader<NGameObject.NObject.NField.NControl.DisassembleItemSelect>.Unload(field.DisassembleItemSelect);
            field.DisassembleItemSelect = null;
        }
    }
}
