/*
 * Strategy for the achievement tab of the combined duty popup. Show asks CombinedDuty to rebuild
 * its list for GeneralDuty. CheckReward walks the user's serial task tree and reports whether any
 * task outside the QuestDungeon kind has reached its passive count goal. The other members are
 * empty, and HideMenu always returns false.
 */
using System;
using NGameObject.NControl;
using Logic.NFeature.NProperty;

namespace NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.NDuty
{
    public class General : IStrategy
    {
        public General()
        {

        }

        public int EType { get { return (int)NGameObject.NControl.CombinedDutyPopup.DutyType.GeneralDuty; } }
        public string TitleLanguageCode { get { return "업적"; } }

        public void Initialize()
        {

        }

        public void Release()
        {

        }

        public void Show()
        {
            CombinedDuty.UpdateDutyList(NGameObject.NControl.CombinedDutyPopup.DutyType.GeneralDuty);
        }

        public void Hide() { }

        public bool CheckReward()
        {
            string childMenuKey = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.ECategory.CombinedDuty.ToString();
            var flyweight = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.Static.Instance.Container.SearchCode(childMenuKey);

            var duty = Logic.Static.Entity.User.Property.Duty;
            // Returns true on the first qualifying task; an empty tree or one with only skipped
            // tasks gives false.
            foreach (var pair in duty.SerialTaskTree)
            {
                var task = pair.Value;
                // string.Equals compares ordinally and case-sensitively, so only the exact kind
                // "QuestDungeon" is excluded, even when such a task is complete.
                if (string.Equals(task.DutyFlyweight.DutyKind.Value, "QuestDungeon"))
                    continue;

                // Same threshold as the other duty tabs: 4 of 5 is skipped, 5 of 5 counts.
                if (task.PassiveCount < task.TaskFlyweight.Passive.Count.Value)
                    continue;

                return true;
            }

            return false;
        }

        public bool HideMenu()
        {
            return false;
        }
    }
}
