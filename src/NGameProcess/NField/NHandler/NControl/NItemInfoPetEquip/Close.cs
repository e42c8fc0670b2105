/*
 * Closes the pet equipment item info popup by clearing its focus item, unloading it and setting
 * the field's reference to null.
 */
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NBase.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;

namespace NGameProcess.NField.NHandler.NControl.NItemInfoPetEquip
{
    public class Close : IHandler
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            field.ItemInfoPopup.FocusItem = null;
            Loader<ItemInfoPopup>.Unload(field.ItemInfoPopup);
            field.ItemInfoPopup = null;
        }
    }
}
