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
            popup.Reward = null;
            popup.Control.Enable(true);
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
        }

        public static void CloseResult()
        {
            Model popup = NGameObject.NObject.NStatic.Static.Instance.EventDicePopup;
            if (null == popup) { return; }
            popup.Reward = null;
        }
    }
}
