/*
 * Implements a duty strategy that reports whether a mission reward can be claimed and, when shown,
 * refreshes the quest-dungeon duty list for general duties. Initialize, Hide and Release do
 * nothing, so no state is kept between calls.
 */
namespace NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.NQuestDungeonDuty
{
    using ClientLogic.Table.NFlyweight.NMenuVisible;
    using Logic.NFeature.NProperty;
    using Duty = Logic.NFeature.NProperty.Duty;
    using NGameObject.NControl;
    using System;
    using System.Collections.Generic;

    public class Mission : IStrategy
    {
        public bool CheckReward()
        {
            string code = MenuVisible.ECategory.CombinedDuty.ToString();
            MenuVisible.Flyweight flyweight = MenuVisible.Static.Instance.Container.SearchCode(code);
            Duty property = Logic.Static.Entity.User.Property.Duty;
            // Returns true at the first task whose duty kind is not "PlayGame" and whose
            // PassiveCount has reached the task's required count; for example, 3 of 3 qualifies
            // but 2 of 3 does not. An empty tree yields false.
            foreach (KeyValuePair<int, Duty.Task> pair in property.SerialTaskTree)
            {
                Duty.Task task = pair.Value;
                if (!string.Equals(task.DutyFlyweight.DutyKind.Value, "PlayGame") && (task.PassiveCount >= task.TaskFlyweight.Passive.Count.Value))
                {
                    return true;
                }
            }
            return false;
        }

        public void Hide()
        {
        }

        public void Initialize()
        {
        }

        public void Release()
        {
        }

        public void Show()
        {
            CombinedDuty.UpdateQuestDungeonDutyList(CombinedDutyPopup.DutyType.GeneralDuty);
        }

        public int EType
        {
            get
            {
                return 5;
            }
        }

        public bool HideMenu()
        {
            // Always false, so the menu is never hidden by this strategy.
            return false;
        }

        public string TitleLanguageCode
        {
            get
            {
                return "미션 퀘스트";
            }
        }
    }
}
