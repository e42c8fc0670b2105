/*
 * Closes the guild menu. It clears the new mark on the Guild menu entry, closes the on-screen
 * keyboard, unloads the menu and clears Field's reference to it. The main menu is enabled again
 * only when Menu.CheckMemory returns true.
 */
namespace NGameProcess.NField.NHandler.NControl.NGuildMenu
{
    public class Close : NBase.NObject.IHandler
    {
        public Close()
        {
        }

        public void OnDown() { }

        public void OnLongDown() { }

        public void OnHover() { }

        public void OnUp()
        {
            NGameProcess.NField.NFunction.NUI.Menu.SetNewMark(NGameObject.NControl.Menu.EType.Guild, false);

            NGameProcess.NStatic.Keyboard.Close();

            NGameObject.NObject.Field field_l = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildMenu>.Unload(field_l.GuildMenu);
            field_l.GuildMenu = null;

            if (NGameProcess.NField.NFunction.NUI.Menu.CheckMemory() == true)
                NGameProcess.NField.NFunction.NUI.Menu.Enable();
        }
    }
}
