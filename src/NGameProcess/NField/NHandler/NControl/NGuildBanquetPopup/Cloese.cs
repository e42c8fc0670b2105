/*
 * Releasing close on the guild banquet popup unloads it through the UI loader and sets the field's
 * reference to null, marking it closed for later checks.
 */
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NGuildBanquetPopup
{
    public class Cloese : NBase.NObject.IHandler
    {
        public Cloese()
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
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.GuildBanquetPopup>.Unload(field.GuildBanquetPopup);
            field.GuildBanquetPopup = null;
        }

    }
}
