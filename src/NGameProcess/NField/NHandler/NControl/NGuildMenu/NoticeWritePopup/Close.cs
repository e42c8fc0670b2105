/*
 * Closes the guild notice writing popup. It closes the keyboard when the popup is active in the
 * hierarchy, unloads the popup and clears the Field's NoticeWritePopup slot.
 */
using NGameObject;
using NGameProcess;
using Logic;
using Swift;
using NGUI = NGameProcess.NField.NFunction.NResource.NUI;
using NObject = NGameObject.NObject;
using Field = NGameObject.NObject.Field;

namespace NGameProcess.NField.NHandler.NControl.NGuildMenu.NoticeWritePopup
{
    public class Close : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }
        public void OnUp()
        {
            NGameObject.NControl.NGuildMenu.NoticeWritePopup control = NObject.Static.Instance.Field.NoticeWritePopup.Control;
            // The keyboard is closed only when the popup is active in the scene hierarchy.
            if (control.gameObject.activeInHierarchy)
                NGameProcess.NStatic.Keyboard.Close();

            Field field = NObject.Static.Instance.Field;
            NGUI.Loader<NGameObject.NObject.NField.NControl.NoticeWritePopup>.Unload(field.NoticeWritePopup);
            // The slot is set to null after unloading, which lets the write-notice handler's null
            // check open a new popup later.
            field.NoticeWritePopup = null;
        }
    }
}
