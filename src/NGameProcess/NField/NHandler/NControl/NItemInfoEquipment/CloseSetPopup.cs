/*
 * Releasing this close control hides the set-item sub-popup in four places: the single and
 * compared views of both the equipment and cash equipment popup sets.
 */
#region

using NBase.NObject;
using NGameObject.NObject;
using Static = NGameObject.NObject.Static;

#endregion

namespace NGameProcess.NField.NHandler.NControl.NItemInfoEquipment
{
    public class CloseSetPopup : IHandler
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
            // All four panels are hidden unconditionally, whichever set is showing. The info popup
            // itself stays loaded. The field's popup must be loaded, because a null popup would
            // throw on these member accesses.
            field.ItemInfoPopup.Control.EquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup.gameObject.SetActive(
                false);
            field.ItemInfoPopup.Control.EquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup.gameObject.SetActive(
                false);
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.SingleItemInfoPopup.SetItemPopup
                .gameObject.SetActive(false);
            field.ItemInfoPopup.Control.CashEquipInfoPopupSet.ComparedItemInfoPopup.SetItemPopup
                .gameObject.SetActive(false);
        }
    }
}
