/*
 * Closes the item info popup opened for megaphone item selection without selecting anything.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
    public class MegaphoneItemClose : NBase.NObject.IHandler
    {
        public MegaphoneItemClose()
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

            // Focus is cleared before unloading, and the field reference is nulled afterwards so
            // code checking field.ItemInfoPopup sees it as closed.
            field.ItemInfoPopup.FocusItem = null;
			NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
			field.ItemInfoPopup = null;
        }
    }
}
