/*
 * Closes the three-line megaphone input: it disables its control, closes the on-screen keyboard,
 * then unloads the three-line UI and clears the field's reference. While that reference is null,
 * InputUpdate also stops reopening the keyboard.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NMegaphone.NMegaphoneThree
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
            NGameObject.NControl.MegaphoneThreeLine control = NGameObject.NObject.Static.Instance.Field.MegaphoneThreeLine.Control;
            control.Disable();
            NGameProcess.NStatic.Keyboard.Close();

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MegaphoneThreeLine>.Unload(field.MegaphoneThreeLine);
            field.MegaphoneThreeLine = null;
        }
    }
}
