/*
 * Closes the guild seal UI by unloading it and clearing the Field's GuildSeal slot.
 */
using NGameObject;
using NGameProcess;
using Logic;
using Swift;
using NGUI = NGameProcess.NField.NFunction.NResource.NUI;
using NObject = NGameObject.NObject;
using Field = NGameObject.NObject.Field;

namespace NGameProcess.NField.NHandler.NControl.NGuildSeal
{
    public class Close : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            Field field = NObject.Static.Instance.Field;
            NGUI.Loader<NGameObject.NObject.NField.NControl.GuildSeal>.Unload(field.GuildSeal);
            // The slot is set to null after unloading, the same way the other popup close handlers
            // here mark a popup as closed.
            field.GuildSeal = null;
        }
    }
}
