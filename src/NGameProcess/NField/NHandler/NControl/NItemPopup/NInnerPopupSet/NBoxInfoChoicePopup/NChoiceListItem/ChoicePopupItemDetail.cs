/*
 * Opens a standalone item popup with details for one entry of a box's choice list. The constructor
 * captures the entry's item flyweight, period flyweight and upgrade level. OnUp builds popup data
 * from these alone, with no owned item feature and no compare view.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NInnerPopupSet.NBoxInfoChoicePopup.NChoiceListItem
{
    public class ChoicePopupItemDetail : NBase.NObject.IHandler
    {
        private Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight MultiItemFlyweight { get; set; }
        private Logic.NTable.NFlyweight.NItem.Period.Flyweight PeriodFlyweight { get; set; }
        private int UpgradeLevel { get; set; }
        
        public ChoicePopupItemDetail(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight multiItemFlyweight,
            Logic.NTable.NFlyweight.NItem.Period.Flyweight periodFlyweight, int upgradeLevel)
        {
            this.MultiItemFlyweight = multiItemFlyweight;
            this.PeriodFlyweight = periodFlyweight;
            this.UpgradeLevel = upgradeLevel;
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
            // Only period and upgrade are set on the content data, both taken from the values
            // captured at construction.
            var contentsData = new NGameObject.NControl.NItemPopup.NData.ContentsData();
            var periodData = new NGameObject.NControl.NItemPopup.NData.ContentsData.PeriodData(PeriodFlyweight);
            var upgradeData = new NGameObject.NControl.NItemPopup.NData.ContentsData.UpgradeData(UpgradeLevel);
            contentsData.Period = periodData;
            contentsData.Upgrade = upgradeData;

            var openPopupData = new NGameObject.NControl.NItemPopup.NData.OpenPopupData();
            // Uses no content type and the Multi_ItemPopupClose button set, together with the
            // content data built above.
            openPopupData.BaseOpenType = new NGameObject.NControl.NItemPopup.NData.OpenPopupData.OpenType(
                NGameObject.NControl.NItemPopup.Types.ContentsType.None,
                NGameObject.NControl.NItemPopup.Types.ButtonType.Multi_ItemPopupClose,
                contentsData,
                true);
            // With no compare data and a null ItemFeature, the popup has only the flyweight and
            // this content data to describe the item.
            openPopupData.CompareOpenType = null;
            openPopupData.ItemFeature = null;
            openPopupData.ItemFlyweight = this.MultiItemFlyweight;
            NGameProcess.NField.NFunction.NItemPopup.ItemPopup.Open(openPopupData);
        }
    }
}
