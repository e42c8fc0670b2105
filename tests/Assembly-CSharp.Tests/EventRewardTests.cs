using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class EventRewardTests
    {
        private const int WelcomeEvent = 35700;

        // The menu's event popup opens on its attendance tab; the attendance view's tab of the type.
        private static NGameObject.NControl.NCombinedDuty.NEvent.Attendance OpenAttendance(NGameObject.NControl.NCombinedDuty.NEvent.Attendance.EType type)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Play.Tap("MenuButton");
            Play.Wait(30);
            Play.Tap("Event/Button");
            Play.Until(() => null != field.CombinedDutyPopup && null != field.CombinedDutyPopup.Control && field.CombinedDutyPopup.Control.Event.Attendance.gameObject.activeSelf, "the event popup's attendance tab");
            var attendance = field.CombinedDutyPopup.Control.Event.Attendance;
            var tab = attendance.List.ListItem.Select(item => item.Item as NGameObject.NControl.NCombinedDuty.NEvent.NAttendance.TabListItem).First(item => type == item.Type);
            UnityEngine.Input.Tap(tab.Button.gameObject);
            Play.Wait(2);
            return attendance;
        }

        private static int Count(int index)
        {
            return Logic.Static.Entity.User.Bag.ItemTree.Values.Where(item => index == item.Base.Flyweight.Index).Sum(item => Logic.NFeature.Item.GetStackCount(item));
        }

        // While the EventWelcomeReward row is on, the attendance tab of the menu's event popup has the
        // welcome reward's tab: its claim button takes the account's next reward into the bag at the
        // server, and the board shows it taken. Reopened, the board offers the next reward, which the
        // server refuses on the same day with its message; the bag and the board stay as they were.
        [Fact]
        public void TheWelcomeRewardTabTakesOneRewardADay()
        {
            Isolated.Run(typeof(EventRewardTests), nameof(TakeWelcomeReward));
        }

        private static void TakeWelcomeReward()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => null != Logic.Static.Entity.Account.AccountLimiter.Search(Logic.NFeature.NProperty.AccountLimiter.EType.welcomeReward, WelcomeEvent), "the welcome reward's limiter");
                Play.Until(() => Play.ServerSaid("Attendance: Hero1 attends day 1"), "the attendance's day");
                var board = OpenAttendance(NGameObject.NControl.NCombinedDuty.NEvent.Attendance.EType.WelcomeReward).WelcomeRewardPopup;
                Assert.True(board.gameObject.activeSelf);
                Assert.False(board.Complete_Left.activeSelf);
                int potions = Count(23112);
                Play.Tap("WelcomeRewardPopup/ConfirmLeftButton");
                Play.Until(() => board.Complete_Left.activeSelf, "the reward shown taken");
                Assert.False(board.ConfirmLeftButton.gameObject.activeSelf);
                Assert.True(Play.ServerSaid("QA_WelcomeReward: Hero1 takes welcome reward 0 of event 35700: item 23112 x3"));
                Play.Until(() => potions + 3 == Count(23112), "the reward in the bag");
                Assert.Equal(1, Logic.Static.Entity.Account.AccountLimiter.Search(Logic.NFeature.NProperty.AccountLimiter.EType.welcomeReward, WelcomeEvent).value);

                Play.Tap("combineddutypopup(Clone)/CloseButton");
                Play.Until(() => null == field.CombinedDutyPopup, "the event popup closed");
                board = OpenAttendance(NGameObject.NControl.NCombinedDuty.NEvent.Attendance.EType.WelcomeReward).WelcomeRewardPopup;
                Assert.True(board.ConfirmLeftButton.gameObject.activeSelf);
                int blue = Count(23111);
                Play.Tap("WelcomeRewardPopup/ConfirmLeftButton");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "The welcome reward of today has been taken already."), "the refusal's message");
                Assert.True(Play.ServerSaid("QA_WelcomeReward: refused, Hero1 took a welcome reward today already"));
                Assert.Equal(blue, Count(23111));
                Assert.False(board.Complete_Left.activeSelf);
                Assert.Equal(1, Logic.Static.Entity.Account.AccountLimiter.Search(Logic.NFeature.NProperty.AccountLimiter.EType.welcomeReward, WelcomeEvent).value);
            }
            finally
            {
                Play.Stop();
            }
        }

        // While the EventDice row is on, the menu's event popup has the dice tab: it asks the event's
        // rewards and opens the dice board, whose roll button rolls the die at the server, which moves
        // the account's piece on and puts the landing slot's reward into the bag; the board keeps the
        // die and the reward. The cycle reward's button, refused before the piece has gone round the
        // board, takes the reward once it has (the result view shows it, its OK closes it, the slot shows
        // it taken and its button sends nothing more). A roll past the day's six is refused.
        [Fact]
        public void TheDiceBoardRollsAndTakesTheCycleReward()
        {
            Isolated.Run(typeof(EventRewardTests), nameof(RollDice));
        }

        private static bool Said(string message)
        {
            return NGameObject.NObject.Static.Instance.Field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == message);
        }

        private static void RollDice()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("MenuButton");
                Play.Wait(30);
                Play.Tap("Event/Button");
                Play.Until(() => null != field.CombinedDutyPopup && null != field.CombinedDutyPopup.Control && 0 < field.CombinedDutyPopup.Control.CombinedDutyMajorTabList.ListItem.Count, "the event popup's tabs");
                var tab = field.CombinedDutyPopup.Control.CombinedDutyMajorTabList.ListItem.Select(item => item.Item as NGameObject.NControl.NCombinedDuty.CombinedDutyMajorTabListItem).First(item => "행운의 주사위" == item.ActiveTabTitle.Label.text);
                UnityEngine.Input.Tap(tab.Button.gameObject);
                Play.Until(() => null != NGameObject.NObject.NStatic.Static.Instance.EventDicePopup && null != NGameObject.NObject.NStatic.Static.Instance.EventDicePopup.Control, "the dice board");
                Assert.True(Play.ServerSaid("QA_DiceRewardInfo: dice event 35710: 6 board slots, 1 cycle rewards, frame 1 (client had 0)"));
                var board = NGameObject.NObject.NStatic.Static.Instance.EventDicePopup.Control;
                var cycle = board.CycleRewardSlots[0];
                Assert.True(cycle.gameObject.activeSelf);
                Assert.False(cycle.RewardComplete.activeSelf);

                Play.Tap("CycleReward1/RewardButton");
                Play.Until(() => Said("This cycle reward can not be taken."), "the early cycle reward's refusal");
                Assert.True(Play.ServerSaid("QA_DiceCycleReward: refused, Hero1 has gone round 0 of 1 time(s) for cycle reward 0"));

                int steps = 0;
                int rolls = 0;
                while (steps < 6)
                {
                    int before = Count(23111) + Count(23112);
                    board.RunDice = 0;
                    Play.Tap("eventdicepopup(Clone)/RunButton");
                    Play.Until(() => 0 != board.RunDice, "the die");
                    rolls++;
                    Assert.InRange(board.RunDice, 1, 6);
                    steps += board.RunDice;
                    int slot = steps % 6;
                    Assert.Equal("DiceBoard_35710_" + slot, board.RunReward);
                    Assert.True(Play.ServerSaid(string.Format("QA_DiceRun: Hero1 rolls {0} on dice event 35710: slot {1}", board.RunDice, slot)));
                    int gained = slot / 2 + 1;
                    Play.Until(() => before + gained == Count(23111) + Count(23112), "the slot's reward in the bag");
                    Assert.Equal(gained, Logic.Static.Entity.User.EventDiceReward.RewardTree[board.RunReward].stock.itemCount);
                }

                int potions = Count(23112);
                Play.Tap("CycleReward1/RewardButton");
                Play.Until(() => board.ResultPopup.gameObject.activeSelf, "the cycle reward's result");
                Assert.True(Play.ServerSaid("QA_DiceCycleReward: Hero1 takes cycle reward 0 of dice event 35710 after 1 round(s): item 23112 x5"));
                Assert.Equal("DiceCycle_35710_1", NGameObject.NObject.NStatic.Static.Instance.EventDicePopup.Reward.code);
                Play.Until(() => potions + 5 == Count(23112), "the cycle reward in the bag");
                Assert.True(cycle.RewardComplete.activeSelf);
                Play.Tap("ResultPopup/OKButton");
                Assert.False(board.ResultPopup.gameObject.activeSelf);
                Play.Tap("CycleReward1/RewardButton");
                Play.Wait(30);
                Assert.Single(Play.ServerLines, line => line.Contains("QA_DiceCycleReward: Hero1 takes"));
                Assert.Equal(2, Play.ServerLines.FindAll(line => line.Contains("QA_DiceCycleReward")).Count);

                for (; rolls < 6; rolls++)
                {
                    board.RunDice = 0;
                    Play.Tap("eventdicepopup(Clone)/RunButton");
                    Play.Until(() => 0 != board.RunDice, "the die");
                }
                int items = Count(23111) + Count(23112);
                board.RunDice = 0;
                Play.Tap("eventdicepopup(Clone)/RunButton");
                Play.Until(() => Said("No dice rolls are left today."), "the refusal's message");
                Assert.True(Play.ServerSaid("QA_DiceRun: refused, Hero1 rolled 6 times today already"));
                Assert.Equal(0, board.RunDice);
                Assert.Equal(items, Count(23111) + Count(23112));
            }
            finally
            {
                Play.Stop();
            }
        }

        // While the EventPlayTime row is on, the field's entry after a reconnect (the console's Session
        // Drop) asks the play time event's rewards, and the server answers each reward's minutes with the
        // items of its EventReward row, which the client keeps as the event's reward table.
        [Fact]
        public void TheFieldEntryReadsThePlayTimeEventsRewards()
        {
            Isolated.Run(typeof(EventRewardTests), nameof(ReadPlayTimeRewards));
        }

        private static void ReadPlayTimeRewards()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var rewards = Logic.Static.Entity.User.PlayTimeEventReward;
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Assert.Equal(0u, rewards.RewardFrame);
                Play.OpenConsole();
                Play.Command("Session Drop");
                Play.Until(() => 1u == rewards.RewardFrame, "the play time event's rewards", 30000);
                Assert.True(Play.ServerSaid("QA_PlayTimeEventInfo: Hero1 reads play time event 35720, frame 1 (client had 0): 10 min item 23112 x2, 20 min item 23111 x2, 30 min item 23112 x5"));
                Assert.Equal(new[] { 10, 20, 30 }, rewards.RewardTree.Keys.OrderBy(minutes => minutes));
                Assert.Equal(23111, rewards.RewardTree[20].stock.itemIndex);
                Assert.Equal(5, rewards.RewardTree[30].stock.itemCount);
            }
            finally
            {
                Play.Stop();
            }
        }

        // While the EventRockPaperScissors row is on, the field's entry after a reconnect asks the
        // rock-paper-scissors event's rewards: the client keeps each game's reward and the event's
        // ticket, and starts at the first game with none won.
        [Fact]
        public void TheFieldEntryReadsTheRockPaperScissorsRewards()
        {
            Isolated.Run(typeof(EventRewardTests), nameof(ReadRockPaperScissorsRewards));
        }

        private static void ReadRockPaperScissorsRewards()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var game = Logic.Static.Entity.User.EventRockPaperScissors;
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Assert.Equal(string.Empty, game.TicketCode ?? string.Empty);
                Play.OpenConsole();
                Play.Command("Session Drop");
                Play.Until(() => 1u == game.RewardFrame, "the rock-paper-scissors rewards", 30000);
                Assert.True(Play.ServerSaid("QA_RockPaperScissorsInfo: Hero1 reads rock-paper-scissors event 35730, frame 1 (client had 0): 1 game item 23112 x1, 2 game item 23111 x2, 3 game item 23112 x4"));
                Assert.Equal(new[] { 1, 2, 3 }, game.RewardTree.Keys.OrderBy(count => count));
                Assert.Equal(4, game.RewardTree[3].stock.itemCount);
                Assert.Equal("RockPaperScissorsTicket", game.TicketCode);
                Assert.Equal(0, game.PlayGameIndex);
                Assert.Equal(-1, game.WinGameIndex);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
