/*
 * Strategy for the daily online tab of the combined duty popup. Show rebuilds the list for
 * OnlineDuty. CheckReward reads the account's event duty tasks rather than the user's duty
 * property. It looks for one that is in its time window, not yet received and at its target count.
 * The remaining members are empty, and HideMenu returns false.
 */
using System;
using NGameObject.NControl;
using Swift.Infra;
using Logic.NFeature.NProperty;

namespace NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.NDuty
{
    public class Online : IStrategy
    {
        public Online()
        {

        }

        public int EType { get { return (int)NGameObject.NControl.CombinedDutyPopup.DutyType.OnlineDuty; } }
        public string TitleLanguageCode { get { return "일일 온라인"; } }

        public void Initialize()
        {

        }

        public void Release()
        {

        }

        public void Show()
        {
            CombinedDuty.UpdateDutyList(NGameObject.NControl.CombinedDutyPopup.DutyType.OnlineDuty);
        }

        public void Hide() { }

        public bool CheckReward()
        {
            // Server time converted to local time is read once, so every task is tested against
            // the same instant.
            var now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            foreach (var pair in Logic.Static.Entity.Account.EventDuty.TaskTree)
            {
                var task = pair.Value;
                // Null tasks and tasks with no table entry are skipped rather than failing the
                // loop.
                if (task == null) continue;

                var flyweight = task.Flyweight;
                if (flyweight == null) continue;

                // Tasks of type 17 are never counted here.
                if (flyweight.Type == 17)
                    continue;

                // The window is inclusive at both ends: a task whose StartTime or EndTime equals
                // now still qualifies.
                if (now < flyweight.StartTime || now > flyweight.EndTime)
                    continue;

                // A reward already taken does not count again.
                if (task.Received)
                    continue;

                // Count 4 against TargetCount 5 is skipped, while 5 or more returns true.
                if (task.Count < task.Flyweight.TargetCount)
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
