/*
 * Releasing close on the guild edit popup first closes the on-screen keyboard if the description
 * edit group is showing, then unloads the popup and clears the field's reference.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGuildEditPopup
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
            var objectControl = NGameObject.NObject.Static.Instance.Field.GuildEditPopup.Control;
            // The keyboard is closed only while the description group is active in the hierarchy,
            // and Input is what opens it for that group.
            if (objectControl.DescEditGroup.gameObject.activeInHierarchy)
            {
                NGameProcess.NStatic.Keyboard.Close();
            }

            var field = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildEditPopup>.Unload(field.GuildEditPopup);
            field.GuildEditPopup = null;
        }
    }
}
