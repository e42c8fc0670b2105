/*
 * Runs the rock paper scissors event board through one game. ResetUI wires the buttons and marks
 * the board as playable only while an event is active. GameStart then opens the hand choice, and
 * SelectHandType sends the hand with the user's current play index. SetResult draws the outcome
 * held in the model's GameResult and redraws the reward rows. Two sources of state are shared: the
 * field model (PlayGameType, HandType, GameResult, times) and the user's EventRockPaperScissors
 * property (play and win indexes, rewards, ticket code). Each public method first looks up the
 * model and does nothing while the field, the board or its control is missing.
 */
namespace NGameProcess.NField.NFunction
{
    using System.Linq;
    using Field = NGameObject.NObject.Field;
    using Model = NGameObject.NObject.NField.NControl.EventRockPaperScissors;
    using HandType = NGameObject.NControl.EventRockPaperScissors.HandType;
    using Property = Logic.NFeature.NProperty.EventRockPaperScissors;

    /// <summary>
    /// The rock paper scissors event board (Field.EventRockPaperScissors). A series of games is
    /// played with tickets: each game won moves the play index on to the next reward, a game lost
    /// ends the series. The rewards of the series and the indexes come from the server
    /// (Logic's EventRockPaperScissors).
    /// </summary>
    public static class EventRockPaperScissors
    {
        // win_state of the server's answer.
        private const int ResultDraw = 0;
        /// <summary>
        /// SetResult draws any GameResult other than these two values as a loss.
        /// </summary>
        private const int ResultWin = 1;

        /// <summary>
        /// Returns the board only when the field, the board and its Control all exist, so callers
        /// can use model.Control with no further checks.
        /// </summary>
        private static Model GetModel()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (null == field || null == field.EventRockPaperScissors || null == field.EventRockPaperScissors.Control)
                return null;
            return field.EventRockPaperScissors;
        }

        /// <summary>
        /// The event table entry active at the server's local time, or null when no event is on.
        /// ResetUI uses it to decide whether a game may start, and SelectHandType uses it for the
        /// event index it sends.
        /// </summary>
        private static Logic.NTable.NFlyweight.NEvent.RockPaperScissors.Flyweight GetActive()
        {
            return Logic.NTable.NFlyweight.NEvent.RockPaperScissors.Static.Instance.GetActive(Swift.Infra.Clock.Static.ServerTime.LocalTime());
        }

        /// <summary>
        /// Back to the start of a game: a game can be started while an event is on. showUI also
        /// draws the rewards and the tickets again.
        /// </summary>
        public static void ResetUI(bool showUI)
        {
            Model model = GetModel();
            if (null == model)
                return;

            NGameObject.NControl.EventRockPaperScissors control = model.Control;
            // PlayGameType is stored as an int. It is OnGoind only while an event is active, else
            // None. None keeps the start button off below and makes SelectHandType ignore any
            // hand.
            model.PlayGameType = (int)(null != GetActive() ? Model.EPlayGameType.OnGoind : Model.EPlayGameType.None);
            // Fresh handler objects are assigned on every reset, replacing the ones set before.
            control.StartButton.Handler = new NHandler.NControl.NEventRockPaperScissors.Start();
            control.RockButton.Handler = new NHandler.NControl.NEventRockPaperScissors.Rock();
            control.PaperButton.Handler = new NHandler.NControl.NEventRockPaperScissors.Paper();
            control.ScissorsButton.Handler = new NHandler.NControl.NEventRockPaperScissors.Scissors();
            control.TicketInfoButton.Handler = new NHandler.NControl.NEventRockPaperScissors.TicketInfoSelect();
            control.ResultOkButton.Handler = new NHandler.NControl.NEventRockPaperScissors.ResultPopupOk();
            control.ResultCloseButton.Handler = new NHandler.NControl.NEventRockPaperScissors.ResultPopupClose();
            control.RewardInfoCloseButton.Handler = new NHandler.NControl.NEventRockPaperScissors.RewardClose();
            control.StartButton.SetState((int)Model.EPlayGameType.OnGoind == model.PlayGameType);
            // The hand choice and both popups are hidden, so a reset after a result returns the
            // board to its start state.
            control.HandSelect.SetActive(false);
            control.ResultPopup.SetActive(false);
            control.RewardInfoPopup.SetActive(false);
            // With showUI false only the button states are reset; the reward rows and ticket count
            // keep what they showed.
            if (showUI)
                SetRewardInfo();
        }

        public static void GameStart()
        {
            Model model = GetModel();
            if (null == model)
                return;

            model.PlayTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // The start button is turned off while the hand choice is open, so a second start
            // cannot be pressed during a game.
            model.Control.StartButton.SetState(false);
            model.Control.HandSelect.SetActive(true);
        }

        /// <summary>
        /// The hand is kept for the result and sent for the game at the play index.
        /// </summary>
        public static void SelectHandType(HandType handType)
        {
            Model model = GetModel();
            var active = GetActive();
            // No hand is sent without a board, without an active event, or unless ResetUI set
            // PlayGameType to OnGoind.
            if (null == model || null == active || (int)Model.EPlayGameType.OnGoind != model.PlayGameType)
                return;

            model.HandType = handType;
            model.Control.HandSelect.SetActive(false);
            // Sends the active event's index, the user's PlayGameIndex (the game of the series now
            // played) and the hand as an int. GameResult, which SetResult reads, is not set here.
            Logic.NPerform.NGame.NEvent.QA_RockPaperScissorsRun.Send(active.Index.Value, Logic.Static.Entity.User.EventRockPaperScissors.PlayGameIndex, (int)handType);
        }

        /// <summary>
        /// Shows the result the server gave (GameResult) for the hand played.
        /// </summary>
        public static void SetResult(HandType handType)
        {
            Model model = GetModel();
            if (null == model)
                return;

            model.ResultShowTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            NGameObject.NControl.EventRockPaperScissors control = model.Control;
            // Exactly one of the three panels is shown. For example, GameResult 1 shows only the
            // win panel, 0 only the draw panel, and 2 or -1 only the lose panel.
            control.ResultWin.SetActive(ResultWin == model.GameResult);
            control.ResultDraw.SetActive(ResultDraw == model.GameResult);
            control.ResultLose.SetActive(ResultWin != model.GameResult && ResultDraw != model.GameResult);
            control.ResultPopup.SetActive(true);
            // The rows are drawn again so their marks follow the play and win indexes the property
            // holds after the game.
            SetRewardInfo();
        }

        /// <summary>
        /// One row per game of the series in play order: the game to play is marked, the games
        /// won are covered. The ticket count is drawn as well.
        /// </summary>
        public static void SetRewardInfo()
        {
            Model model = GetModel();
            if (null == model)
                return;

            Property property = Logic.Static.Entity.User.EventRockPaperScissors;
            NGameObject.NControl.EventRockPaperScissors control = model.Control;
            // The list is emptied first, so repeated redraws do not stack duplicate rows.
            control.RewardList.RemoveAll();
            // playCount orders the rows and also serves as each row's play index.
            foreach (Property.Reward reward in property.RewardTree.Values.OrderBy(reward => reward.playCount))
            {
                var item = control.RewardList.Add(new UIBase.NComponent.NList.ListItem(), false) as NGameObject.NControl.NEventRockPaperScissors.RewardItem;
                item.RewardData = reward;
                item.PlayIndex = reward.playCount;
                // Each row shows exactly one of the two backs. For example, with PlayGameIndex 3
                // and WinGameIndex 2, row 3 gets the current back, and rows 1 and 2 also get the
                // red cover of games won.
                item.CurPointBack.SetActive(reward.playCount == property.PlayGameIndex);
                item.NormalBack.SetActive(reward.playCount != property.PlayGameIndex);
                item.RedCover.SetActive(reward.playCount <= property.WinGameIndex);
                // A reward without stock, or whose item index is not in the table, leaves the
                // row's icon and count text as they were.
                var itemFlyweight = (null == reward.stock) ? null : ItemFlyweight(reward.stock.itemIndex);
                if (null != itemFlyweight)
                {
                    item.ItemIconSprite.SetSpriteCustomSize(itemFlyweight.IconName, 2);
                    item.RewardCountText.SetText(reward.stock.itemCount);
                }
                // Each row gets its own RewardSelect handler and carries itself as the return key,
                // the same type the SetRewardInfo(RewardItem) overload takes.
                item.BtnSelect.Handler = new NHandler.NControl.NEventRockPaperScissors.RewardSelect();
                item.BtnSelect.SetReturnKey(item);
            }
            // Sort runs once, after all rows are added.
            control.RewardList.Sort();
            control.TicketCountText.SetText(TicketCount());
        }

        /// <summary>
        /// Shows the name and count of the row's reward.
        /// </summary>
        public static void SetRewardInfo(NGameObject.NControl.NEventRockPaperScissors.RewardItem rewardItem)
        {
            Model model = GetModel();
            // rewardItem is checked before its RewardData is read. A reward without stock opens no
            // info.
            if (null == model || null == rewardItem || null == rewardItem.RewardData.stock)
                return;

            Property.Reward.Stock stock = rewardItem.RewardData.stock;
            ShowInfo(model.Control, ItemFlyweight(stock.itemIndex), stock.itemCount);
        }

        /// <summary>
        /// Shows the name of the ticket and how many the account holds.
        /// </summary>
        public static void SetTicketInfo()
        {
            Model model = GetModel();
            if (null == model)
                return;

            // The ticket is found by its code. An unknown code, or a pair that is not a client
            // flyweight, gives null, and ShowInfo then leaves the popup closed.
            var ticket = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(Logic.Static.Entity.User.EventRockPaperScissors.TicketCode);
            ShowInfo(model.Control, (null == ticket) ? null : ticket.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight, TicketCount());
        }

        public static void CloseRewardInfo()
        {
            Model model = GetModel();
            if (null != model)
                model.Control.RewardInfoPopup.SetActive(false);
        }

        /// <summary>
        /// Opens the info popup with the item's icon and its name followed by the count. A null
        /// flyweight returns early and leaves the popup as it was.
        /// </summary>
        private static void ShowInfo(NGameObject.NControl.EventRockPaperScissors control, ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight itemFlyweight, int count)
        {
            if (null == itemFlyweight)
                return;
            control.RewardInfoIcon.SetSpriteCustomSize(itemFlyweight.IconName, 2);
            // The text is the item's language message, then " x", then the count; a count of 5
            // ends in " x5".
            control.RewardInfoText.SetText(ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(itemFlyweight.Language) + " x" + count);
            control.RewardInfoPopup.SetActive(true);
        }

        /// <summary>
        /// Looks the item up by index in the logic table and casts its pair to the client
        /// flyweight. The result is null when the index is unknown or the pair is of another type.
        /// </summary>
        private static ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight ItemFlyweight(int itemIndex)
        {
            var logicItem = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(itemIndex);
            return (null == logicItem) ? null : logicItem.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
        }

        /// <summary>
        /// The ticket's stack count is read from the bag's SortTree, keyed by the ticket flyweight.
        /// The count is 0 when the code is unknown or the bag holds no ticket.
        /// </summary>
        private static int TicketCount()
        {
            var ticket = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchCode(Logic.Static.Entity.User.EventRockPaperScissors.TicketCode);
            Logic.NFeature.NProperty.Bag.Sort sort;
            if (null == ticket || !Logic.Static.Entity.User.Bag.SortTree.TryGetValue(ticket, out sort))
                return 0;
            return sort.StackCount;
        }
    }
}
