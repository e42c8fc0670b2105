/*
 * Releasing close in the mark edit group unloads the whole guild edit popup through the UI loader
 * and nulls the field's reference, so no edit popup remains on the field.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGuildEditPopup.NMarkEditGroup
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
             
            var field = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildEditPopup>.Unload(field.GuildEditPopup);
            field.GuildEditPopup = null;
        }
    }
}
