/*
 * List row for one pet period choice, showing its cost icon, cost value, period text and button,
 * and holding the period flyweight it stands for.
 */
using UIBase.NObject.NList;
using UIBase.NComponent;

namespace NGameObject.NControl.NPetExtendPeriodPopup
{
    public class PeriodItem : UIListItem
    {
        public CUISprite CostIcon;
        public CUIText CostValue;

        public CUIText PeriodText;
        public CUIButton Button;

        public Logic.NTable.NFlyweight.NItem.LabelPeriod.Flyweight PeriodFlyweight { get; set; }
    }
}
