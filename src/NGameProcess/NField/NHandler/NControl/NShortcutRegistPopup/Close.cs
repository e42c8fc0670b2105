/*
 * Closes the shortcut registration popup by first clearing the static registration list and the
 * popup's slot dictionary, then unloading it and setting field.ShortcutsRegistPopup to null.
 */
namespace NGameProcess.NField.NHandler.NControl.NShortcutRegistPopup
{
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NFunction.NUI;

    public class Close : global::NBase.NObject.IHandler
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
            ShortcutsRegistPopup.ClearRegistList();
            Field field = Static.Instance.Field;
            // DicSlot is emptied while the reference is still set; after the null assignment it
            // can no longer be reached through the field.
            field.ShortcutsRegistPopup.DicSlot.Clear();
            Loader<NGameObject.NObject.NField.NControl.ShortcutsRegistPopup>.Unload(field.ShortcutsRegistPopup);
            field.ShortcutsRegistPopup = null;
        }
    }
}
