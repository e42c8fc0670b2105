/*
 * Closing the disassemble failure popup unloads it through Loader and then nulls
 * Field.DisassembleFailPopup, in that order, since Unload is given the reference being cleared.
 */
using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NDisassemble.NFail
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

            Loader<NGameObject.NObject.NField.NControl.DisassembleFailPopup>.Unload(field.DisassembleFailPopup);
            field.DisassembleFailPopup = null;
        }
    }
}
