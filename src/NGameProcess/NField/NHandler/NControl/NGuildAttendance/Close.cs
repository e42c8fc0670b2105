/*
 * Releasing close on the guild attendance window unloads it through the UI loader and nulls the
 * field's reference, so the window counts as closed.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildAttendance
{
    public class Close : NBase.NObject.IHandler
    {
        public Close()
        {
        }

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
            var field = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildAttendance>.Unload(field.GuildAttendance);
            field.GuildAttendance = null;
        }
    }
}
