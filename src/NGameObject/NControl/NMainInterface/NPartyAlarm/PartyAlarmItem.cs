/*
 * A party alarm list row with counting, level and name texts, an HP slider, and a character number
 * set from code.
 */
namespace NGameObject.NControl.NMainInterface.NPartyAlarm
{
    using UIBase.NComponent;
    using UIBase.NObject.NList;

    public class PartyAlarmItem : UIListItem
    {
        public CUIText TextCounting;
        public CUIText TextLevel;
        public CUIText TextName;
        public CUISlider HPSlider;

        public ulong CharNo { get; set; }
    }
}
