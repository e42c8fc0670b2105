using NGameProcess.NField.NFunction.NResource.NUI;
using Model = NGameObject.NObject.NStatic.NControl.EventDicePopup;
using Dice = Logic.NTable.NFlyweight.NEvent.Dice;

#pragma warning disable CS1591

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// The dice event board: a roll is asked of the server, which answers with the dice and the
    /// reward; a finished cycle brings its own reward.
    /// </summary>
    public static class EventDicePopup
    {
        /// <summary>
        /// The dice event on now, once its rewards are known; null otherwise.
        /// </summary>
        public static Dice.Flyweight GetUsableEvent()
        {
            Dice.Flyweight active = Dice.Static.Instance.GetActive(Swift.Infra.Clock.Static.ServerTime.LocalTime());
            if (null == active || 0 == Logic.Static.Entity.User.EventDiceReward.BoardRewardTree.Count)
            {
                return null;
            }
            return active;
        }

        /// <summary>
        /// Opens the board of the event on now; its rewards are asked first when not known yet,
        /// and the answer opens the popup.
        /// </summary>
        public static void Open()
        {
            Dice.Flyweight active = Dice.Static.Instance.GetActive(Swift.Infra.Clock.Static.ServerTime.LocalTime());
            if (null == active) { return; }
            Dice.Flyweight usable = GetUsableEvent();
            if (null == usable)
            {
                Logic.NPerform.NGame.NEvent.QA_DiceRewardInfo.Send(active.Index.Value, Logic.Static.Entity.User.EventDiceReward.RewardFrame);
                return;
            }
            Model popup = NGameObject.NObject.NStatic.Static.Instance.EventDicePopup;
            if (null != popup)
            {
                if (null != popup.Control) { Initialize(usable); }
                return;
            }
            NGameObject.NObject.NStatic.Static.Instance.EventDicePopup = Loader<Model>.Load(LoadComplete);
        }

        private static void LoadComplete(Model popup)
        {
            Dice.Flyweight usable = GetUsableEvent();
            if (null == usable)
            {
                Close();
                return;
            }
            Initialize(usable);
        }

        /// <summary>
        /// Starts the board afresh for the event: no reward shown.
        /// </summary>
        public static void Initialize(Dice.Flyweight evt)
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.EventDicePopup;
            if (null == popup || null == popup.Control) { return; }
            popup.Control.CloseButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NEventDicePopup.Close();
            popup.Control.RunButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NEventDicePopup.Run();
            popup.Control.ResultPopup.OKButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NEventDicePopup.CloseResult();
            popup.Control.ResultPopup.CloseButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NEventDicePopup.CloseResult();
            // Each cycle reward of the event on a slot of its own, its button claiming it by its number.
            NGameObject.NControl.NEventDicePopup.EventDiceRewardSlot[] slots = popup.Control.CycleRewardSlots;
            for (int i = 0; i < slots.Length; ++i)
            {
                slots[i].gameObject.SetActive(evt.CycleRewardTree.ContainsKey(i));
                if (false == evt.CycleRewardTree.ContainsKey(i)) { continue; }
                slots[i].Offset = i;
                slots[i].Flyweight = evt.CycleRewardTree[i];
                slots[i].RewardButton.Handler = new NGameProcess.NStatic.NHandler.NControl.NEventDicePopup.Reward();
                slots[i].RewardButton.SetReturnKey(i);
            }
            popup.Reward = null;
            popup.Control.ResultPopup.gameObject.SetActive(false);
            UpdateRewardSlots(evt);
            popup.Control.Enable(true);
        }

        /// <summary>
        /// A cycle reward the account has taken (its limiter's count of the reward's number) shows
        /// as complete.
        /// </summary>
        private static void UpdateRewardSlots(Dice.Flyweight evt)
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.EventDicePopup;
            if (null == popup || null == popup.Control) { return; }
            foreach (NGameObject.NControl.NEventDicePopup.EventDiceRewardSlot slot in popup.Control.CycleRewardSlots)
            {
                bool taken = false;
                for (Logic.NFeature.NProperty.AccountLimiter.Stock node = Logic.Static.Entity.Account.AccountLimiter.Search(Logic.NFeature.NProperty.AccountLimiter.EType.eventDiceCycleReward, evt.Index.Value); null != node; node = node.next)
                {
                    taken |= node.key == slot.Offset && 0 < node.value;
                }
                slot.RewardComplete.SetActive(taken);
            }
        }

        public static void Close()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.EventDicePopup;
            if (null == popup) { return; }
            Loader<Model>.Unload(popup);
            NGameObject.NObject.NStatic.Static.Instance.EventDicePopup = null;
        }

        /// <summary>
        /// Asks the server to roll; nothing is asked while a reward is still shown.
        /// </summary>
        public static void Run()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.EventDicePopup;
            Dice.Flyweight usable = GetUsableEvent();
            if (null == popup || null == usable || null != popup.Reward) { return; }
            Logic.NPerform.NGame.NEvent.QA_DiceRun.Send(usable.Index.Value);
        }

        /// <summary>
        /// A cycle was completed: the reward marks follow the new cycle.
        /// </summary>
        public static void UpdateCycleReward()
        {
            Dice.Flyweight usable = GetUsableEvent();
            if (null != usable) { UpdateRewardSlots(usable); }
            NGameProcess.NField.NFunction.CombinedDuty.UpdateRewardMark();
        }

        /// <summary>
        /// Shows the reward of the code; an unknown code shows nothing.
        /// </summary>
        public static void ShowRewardPopup(string rewardCode)
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.EventDicePopup;
            if (null == popup) { return; }
            Logic.NFeature.NProperty.EventDiceReward.Reward reward;
            if (false == Logic.Static.Entity.User.EventDiceReward.RewardTree.TryGetValue(rewardCode, out reward)) { return; }
            popup.Reward = reward;
            popup.RewardShowTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            if (null != popup.Control) { popup.Control.ResultPopup.gameObject.SetActive(true); }
        }

        public static void CloseResult()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.EventDicePopup;
            if (null == popup) { return; }
            popup.Reward = null;
            if (null != popup.Control) { popup.Control.ResultPopup.gameObject.SetActive(false); }
        }
    }
}
