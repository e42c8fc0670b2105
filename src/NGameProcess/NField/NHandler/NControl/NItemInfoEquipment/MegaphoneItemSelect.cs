/*
 * Confirms the item shown in the info popup for the megaphone registration popup, then closes the
 * info popup.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
    public class MegaphoneItemSelect : NBase.NObject.IHandler
    {
        public MegaphoneItemSelect()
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

            // The selection runs first, while the info popup and its FocusItem are still in place;
            // only then are they cleared and unloaded.
            NGameProcess.NField.NFunction.NMegaphoneItemRegistPopup.MegaphoneItemRegistPopup.SelectItemInfoPopup();

            field.ItemInfoPopup.FocusItem = null;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
            field.ItemInfoPopup = null;
        }
    }
}
