namespace NGameProcess.NField.NFunction
{
    using System.Linq;
    using RewardSub = Logic.NTable.NFlyweight.NEvent.PlayTime.Flyweight.RewardSub;

    /// <summary>
    /// The play time event board (Field.EventPlayTime): a reward for each step of minutes played
    /// in the active event. The account limiter's stock of the event keeps the last minute mark
    /// rewarded (key) and the seconds played up to it (value), counted on from RunTime.
    /// </summary>
    public static class EventPlayTime
    {
        /// <summary>
        /// Draws the rewards: received ones are marked, the ones whose minutes are played can be
        /// claimed. The object control keeps the next minute mark to reward and whether one can
        /// be claimed now.
        /// </summary>
        public static void SetRewardInfo()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.EventPlayTime || null == field.EventPlayTime.Control)
                return;

            System.DateTime now = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            Logic.NTable.NFlyweight.NEvent.PlayTime.Flyweight table = Logic.NTable.NFlyweight.NEvent.PlayTime.Static.Instance.GetActive(now);
            if (null == table)
                return;

            var stock = Logic.Static.Entity.Account.AccountLimiter.Search(Logic.NFeature.NProperty.AccountLimiter.EType.playTimeEvent, table.Index.Value);
            long rewardedMinute = (null == stock) ? 0 : stock.key;
            double playedSeconds = (null == stock) ? 0 : stock.value + (now - stock.RunTime).TotalSeconds;

            NBase.NObject.IHandler[] handlers =
            {
                new NGameProcess.NStatic.NHandler.NControl.NEventPlayTime.GetTenReward(),
                new NGameProcess.NStatic.NHandler.NControl.NEventPlayTime.GetTwentyRewad(),
                new NGameProcess.NStatic.NHandler.NControl.NEventPlayTime.GetThirtyRewad(),
                new NGameProcess.NStatic.NHandler.NControl.NEventPlayTime.GetFortyReward(),
                new NGameProcess.NStatic.NHandler.NControl.NEventPlayTime.GetFiftyRewad(),
                new NGameProcess.NStatic.NHandler.NControl.NEventPlayTime.GetsixtyRewad(),
            };

            NGameObject.NControl.EventPlayTime control = field.EventPlayTime.Control;
            var rewards = table.RewardTree.OrderBy(pair => pair.Key).Select(pair => pair.Value).ToList();
            int nextMinute = 0;
            bool canGet = false;
            for (int i = 0; i < control.RewardButtons.Length; ++i)
            {
                UIBase.NComponent.CUIButton button = control.RewardButtons[i].GetComponent<UIBase.NComponent.CUIButton>();
                button.gameObject.SetActive(i < rewards.Count);
                if (i >= rewards.Count)
                    continue;

                RewardSub reward = rewards[i];
                bool received = reward.Minutes.Value <= rewardedMinute;
                bool ready = !received && playedSeconds >= reward.Minutes.Value * 60;
                button.Handler = handlers[i % handlers.Length];
                button.SetReturnKey(reward);
                button.SetState(ready);
                control.ReceivedMarks[i].SetActive(received);

                if (!received && 0 == nextMinute)
                    nextMinute = reward.Minutes.Value;
                canGet |= ready;
            }
            field.EventPlayTime.RewardMinute = nextMinute;
            field.EventPlayTime.IsGetReward = canGet;
        }
    }
}
