/*
 * Control returns the combined duty popup's control or null, and every popup-bound reply checks it
 * first. Every reward answer, success or failure, ends in Answered. Answered counts
 * RewardAllSendCount down and, at zero, empties dicReward and starts the reward effect. The count
 * must therefore equal the number of claims sent before their answers arrive.
 */
using CombinedDuty = NGameProcess.NField.NFunction.CombinedDuty;
using RewardData = NGameObject.NControl.NCombinedDuty.Reward.Data;

namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Duty replies in the field. The duties the server inserts, removes and counts light the
    /// duty menus and redraw the open combined duty popup; a reward's answer queues the row of
    /// the claim (Control.dicReward) for the popup's reward effect, which plays once the last
    /// answer of the claims sent (RewardAllSendCount) has come.
    /// </summary>
    class GameDuty : Logic.NEvent.IGameDuty
    {
        public GameDuty()
        { }

        private static NGameObject.NControl.CombinedDutyPopup Control()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.CombinedDutyPopup)
                return null;
            return field.CombinedDutyPopup.Control;
        }

        public void Insert(Logic.NTable.NFlyweight.NDuty.Task.Flyweight taskFlyweight)
        {
            // Insert and Remove only refresh the reward marks; the flyweight and the index are not
            // used.
            CombinedDuty.UpdateRewardMark();
        }

        public void Remove(int dutyIndex)
        {
            CombinedDuty.UpdateRewardMark();
        }

        public void InsertHistory(Logic.NTable.NFlyweight.NDuty.Task.Flyweight flyweight)
        {
        }

        public void RemoveHistory(int dutyIndex)
        {
        }

        /// <summary>
        /// A count changed: the open popup is drawn again, unless a reward is being played.
        /// </summary>
        public void OnUpdate(Logic.NFeature.NProperty.Duty.Task task, bool isAchieve)
        {
            NGameObject.NControl.CombinedDutyPopup control = Control();
            // With no popup open, UpdateList still runs; only a popup that is receiving a reward
            // skips it.
            if (null != control && control.receivingReward)
                return;
            CombinedDuty.UpdateList();
        }

        public void OnReward(Logic.NTable.NFlyweight.NDuty.Task.Flyweight flyweight, Logic.NTable.NFlyweight.NReward.Reward.Flyweight rewardFlyweight)
        {
            NGameObject.NControl.CombinedDutyPopup control = Control();
            // The key is the duty index narrowed to ushort, the type dicReward is keyed by.
            ushort key = (ushort)flyweight.Index.Value;
            // A reward for a duty not waiting in dicReward, or with no popup, is ignored and does
            // not count down RewardAllSendCount.
            if (null == control || false == control.dicReward.ContainsKey(key))
                return;

            RewardData data = new RewardData();
            data.success = true;
            // The queued data points at the claimed row, which now carries the reward flyweight.
            data.dutyListItem = control.dicReward[key];
            data.dutyListItem.RewardFlyweight = rewardFlyweight;
            control.reward.queue.Enqueue(data);
            // Once its key is removed, a second answer for the same duty is ignored.
            control.dicReward.Remove(key);
            Answered(control);
        }

        public void OnRewardFail()
        {
            NGameObject.NControl.CombinedDutyPopup control = Control();
            if (null == control)
                return;

            RewardData data = new RewardData();
            // A failed entry has no row, but it still takes a place in the queue and counts as an
            // answer.
            data.success = false;
            control.reward.queue.Enqueue(data);
            Answered(control);
        }

        private static void Answered(NGameObject.NControl.CombinedDutyPopup control)
        {
            // For example, three claims set the count to 3, and the third answer brings it to 0
            // with three entries queued.
            control.RewardAllSendCount--;
            if (0 != control.RewardAllSendCount)
                return;
            // The map is emptied only after the last answer, and then the effect plays the whole
            // queue.
            control.dicReward.Clear();
            control.reward.RewardEffectStart();
        }

        public void OnEventReward(Logic.NFeature.NProperty.EventDuty.Task task)
        {
            // The launching event reward is always handled; the popup's event duty view is updated
            // only when the popup exists.
            NFunction.LaunchingEventReward.OnEventReward(task);
            if (null != Control())
                NFunction.EventDuty.OnEventReward(task);
        }

        public void OnEventRewardFail(uint ErrorCode)
        {
            // An event failure is treated as a duty reward failure, so it also queues a failed
            // entry and counts down; ErrorCode is not used.
            OnRewardFail();
        }

        public void OnEventUpdate(Logic.NFeature.NProperty.EventDuty.Task task)
        {
            // Event count changes go straight to EventDuty, without the receivingReward check
            // OnUpdate applies.
            NFunction.EventDuty.OnEventUpdate(task);
        }

        public void OnEventInsert(Logic.NFeature.NProperty.EventDuty.Task task)
        {
            // Event inserts and removes, like duty ones, only refresh the reward marks.
            CombinedDuty.UpdateRewardMark();
        }

        public void OnEventRemove(Logic.NFeature.NProperty.EventDuty.Task task)
        {
            CombinedDuty.UpdateRewardMark();
        }

        public void OnFestivalReward(short festivalIndex)
        {
        }
    }
}
