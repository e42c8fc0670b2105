/*
 * Closes the four-line megaphone input. It disables the control and closes the on-screen keyboard,
 * then unloads the megaphone UI and clears the field's reference.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMegaphone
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
            // The control is reached through field.Megaphone, so it is fetched and disabled before
            // that reference is cleared below.
            NGameObject.NControl.Megaphone control = NGameObject.NObject.Static.Instance.Field.Megaphone.Control;
            control.Disable();

            NGameProcess.NStatic.Keyboard.Close();

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.Megaphone>.Unload(field.Megaphone);
            field.Megaphone = null;
        }
    }
}
