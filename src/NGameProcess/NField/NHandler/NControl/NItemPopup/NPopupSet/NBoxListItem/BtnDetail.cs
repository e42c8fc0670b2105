/*
 * Opens item details for one entry of a box list on release. The entry's multi-item flyweight is
 * shown in compare mode, and its period flyweight is wrapped as contents data.
 */
using NGameObject.NObject;
using NGameObject.NControl.NItemPopup.NPopup;
using NGameObject.NControl.NItemPopup.NData;
using NGameObject.NControl.NItemPopup.NPopup.NVariable.NPackageList;
using NGameObject.NControl.NItemPopup.NPopup.NVariable.NBoxList;
using UI;

namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NPopupSet.NBoxListItem
{
    public class BtnDetail : NBase.NObject.IHandler
    {
        /// <summary>
        /// The owning item popup is kept alongside the flyweights, but the release path uses only
        /// the two flyweights.
        /// </summary>
        public NGameObject.NControl.NItemPopup.Popup Popup;
        public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight MultiItemFlyweight;
        public Logic.NTable.NFlyweight.NItem.Period.Flyweight PeriodFlyweight;

        public BtnDetail(
            NGameObject.NControl.NItemPopup.Popup popup,
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight multiItemFlyweight,
            Logic.NTable.NFlyweight.NItem.Period.Flyweight periodFlyweight
            )
        {
            Popup = popup;
            MultiItemFlyweight = multiItemFlyweight;
            PeriodFlyweight = periodFlyweight;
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
            // A fresh contents object carries only period data. Each release builds new data
            // rather than reusing earlier data.
            ContentsData item = new ContentsData();
            ContentsData.PeriodData pd = new ContentsData.PeriodData(PeriodFlyweight);
            item.Period = pd;

            // No logic item is passed, only the flyweight, so the details come from table data.
            // The contents type is none and the button type is multi.
            NFunction.NItemPopup.ItemPopup.DirectCompareOpen(null, MultiItemFlyweight, NGameObject.NControl.NItemPopup.Types.ContentsType.None, NGameObject.NControl.NItemPopup.Types.ButtonType.Multi, item);
        }
    }
}
