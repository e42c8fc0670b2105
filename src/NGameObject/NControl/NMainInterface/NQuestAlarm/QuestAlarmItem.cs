/*
 * A quest alarm list row holding a text label and a Passive value set from code.
 */
namespace NGameObject.NControl.NMainInterface.NQuestAlarm
{
    using static Logic.NFeature.NProperty.Quest;
    using UIBase.NComponent;
    using UIBase.NObject.NList;

    public class QuestAlarmItem : UIListItem
    {
        public CUIText PassiveText;

        public Passive Passive { get; set; }
    }
}
