/*
 * Releasing the drop popup's cancel control resets the popup's sell count and focused item. It
 * then passes the popup to the loader's Unload and clears the field's reference to it.
 */
#region

using NBase.NObject;
using NGameObject.NObject;
using NGameProcess.NField.NFunction.NResource.NUI;
using Static = NGameObject.NObject.Static;

#endregion

namespace NGameProcess.NField.NHandler.NControl.NItemInfoDrop
{
    public class Cancel : IHandler
    {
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
            var field = Static.Instance.Field;
            field.ItemInfoPopup.SellCount = 0;
            field.ItemInfoPopup.FocusItem = null;
            Loader<NGameObject.NObject.NField.NControl.ItemInfoPopup>.Unload(field.ItemInfoPopup);
            // Nulled only after unloading, so the field stops pointing at the released popup.
            field.ItemInfoPopup = null;
        }
    }
}
