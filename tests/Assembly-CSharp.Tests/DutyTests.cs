/*
 * Drives the running game through its menu to check the daily duty tab of the combined duty popup,
 * reading both the rows shown on screen and the lines the server writes to its log. Each test
 * hands its private body to Isolated.Run by name, and each body pairs Play.Start with Play.Stop in
 * a finally block so the session ends even when an assertion throws. The steps must come in order:
 * the field is entered, today's three duties must arrive, then the menu is tapped and the popup's
 * tab list read. Two helpers serve both tests: one reads the first shown system message, the other
 * taps a button object and waits two frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class DutyTests
    {
        // The menu's duty entry opens the combined duty popup; its daily content tab lists today's
        // duties of the DutyTask sheet with the counts the server stand-in gave them; an unfinished
        // duty's reward only shows its notice, a finished one's is paid and the duty is taken.
        [Fact]
        public void TheDutyWindowListsTodaysDutiesAndPaysAFinishedOne()
        {
            // Isolated.Run finds the body by its name, so renaming TakeADutysReward must keep this
            // nameof in step.
            Isolated.Run(typeof(DutyTests), nameof(TakeADutysReward));
        }

        private static void TakeADutysReward()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var duty = Logic.Static.Entity.User.Property.Duty;
                // Waiting for three entries in DailyContentTaskTree makes sure the duty data is in
                // before the popup opens; opened earlier, the list could hold fewer rows than the
                // assertions below expect.
                Play.Until(() => 3 == duty.DailyContentTaskTree.Count, "today's duties");

                Play.Tap("MenuButton");
                Play.Tap("Duty/Button");
                Play.Until(() => null != field.CombinedDutyPopup && null != field.CombinedDutyPopup.Control, "the duty popup");
                var popup = field.CombinedDutyPopup.Control;
                // Index 2 of the major tab list is the tab used here; the as-cast gives null if
                // that slot holds another item type, and the tap on the next line would then
                // throw.
                var tab = popup.CombinedDutyMajorTabList.ListItem[2].Item as NGameObject.NControl.NCombinedDuty.CombinedDutyMajorTabListItem;
                TapOn(tab.Button);
                // Rows are taken in the list's order, so the title assertion checks their sort as
                // well: Reach a Level, Snail Shells, then Savings.
                var rows = popup.DutyUIList.ListItem.Select(row => row.Item as NGameObject.NControl.NCombinedDuty.CombinedDutyListItem).ToList();
                Assert.Equal(new[] { "Reach a Level", "Snail Shells", "Savings" }, rows.Select(row => row.sortTitle.Label.text));
                Assert.Equal("[777777]Hold 5000 money", rows[2].description.Label.text);
                // The progress text colours the current amount and sets it against the goal, here
                // money 1000 of 5000, so the savings duty is not finished yet.
                Assert.Equal("[FDF077]1000[-] / 5000", rows[2].progressText.text);

                // The unfinished savings reward only brings up the notice: no QA_Reward line may
                // appear in the server's log.
                TapOn(rows[2].BtnReward);
                Play.Until(() => Message(field) == "This duty is not finished yet.", "the unfinished duty's notice");
                Assert.DoesNotContain(Play.ServerLines, line => line.Contains("QA_Reward"));

                TapOn(rows[1].BtnReward);
                Play.Until(() => Play.ServerSaid("QA_Reward: Hero1 takes the reward of Duty_Shell: 150 money, money 1150"), "the shells duty's reward");
                // Money 1000 plus the shells reward of 150 gives 1150, and the taken duty leaves
                // the list, so three rows become two.
                Play.Until(() => 1150 == Logic.Static.Entity.User.Bag.Money && 2 == popup.DutyUIList.ListItem.Count, "the shells duty taken");
                Play.Until(() => Message(field) == "You got 150 money as the reward.", "the reward's notice");
                // The shells duty is expected under key 25301 and must be gone from today's duties
                // once taken.
                Assert.False(duty.DailyContentTaskTree.ContainsKey(25301));
                // The rows are read again because the list now holds two items; the savings row is
                // then found by its DutyIndex, not by position.
                rows = popup.DutyUIList.ListItem.Select(row => row.Item as NGameObject.NControl.NCombinedDuty.CombinedDutyListItem).ToList();
                // The savings progress follows the bag's money, so after the 150 reward it reads
                // 1150 of 5000.
                Assert.Equal("[FDF077]1150[-] / 5000", rows.Single(row => 25302 == row.DutyIndex).progressText.text);
            }
            finally
            {
                // Runs even when an assertion throws, so the game session is always stopped.
                Play.Stop();
            }
        }

        // The get-all button takes the rewards of every finished duty of the tab at once; with none
        // left it only shows the unfinished notice.
        [Fact]
        public void TheGetAllButtonTakesEveryFinishedDuty()
        {
            Isolated.Run(typeof(DutyTests), nameof(TakeAllRewards));
        }

        private static void TakeAllRewards()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => 3 == Logic.Static.Entity.User.Property.Duty.DailyContentTaskTree.Count, "today's duties");
                Play.Tap("MenuButton");
                Play.Tap("Duty/Button");
                Play.Until(() => null != field.CombinedDutyPopup && null != field.CombinedDutyPopup.Control, "the duty popup");
                var popup = field.CombinedDutyPopup.Control;
                TapOn((popup.CombinedDutyMajorTabList.ListItem[2].Item as NGameObject.NControl.NCombinedDuty.CombinedDutyMajorTabListItem).Button);

                Play.Tap("DutyGetAllButton");
                // One tap takes both finished duties: 1000 plus 100 for the level duty and 150 for
                // the shells duty gives 1250, and only the savings row is left.
                Play.Until(() => 1250 == Logic.Static.Entity.User.Bag.Money && 1 == popup.DutyUIList.ListItem.Count, "both finished duties taken");
                // The totals in the two server lines show the level reward was paid first (1100)
                // and the shells reward after it (1250).
                Assert.True(Play.ServerSaid("QA_Reward: Hero1 takes the reward of Duty_Level: 100 money, money 1100"));
                Assert.True(Play.ServerSaid("QA_Reward: Hero1 takes the reward of Duty_Shell: 150 money, money 1250"));

                // With only the unfinished savings duty left, the second tap sends no reward
                // request and only shows the notice.
                Play.Tap("DutyGetAllButton");
                Play.Until(() => Message(field) == "This duty is not finished yet.", "the unfinished duty's notice");
                // Exactly two QA_Reward lines, both from the first tap, show the second tap added
                // none.
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("QA_Reward")));
            }
            finally
            {
                Play.Stop();
            }
        }

        /// <summary>
        /// Reads the label of the first MsgItem under the system message control; indexing [0]
        /// throws when no item is present, so callers read it inside Play.Until conditions.
        /// </summary>
        private static string Message(NGameObject.NObject.Field field)
        {
            return field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text;
        }

        /// <summary>
        /// Taps the given button's game object, for buttons reached through list items and not by a
        /// path name, then waits two frames so the tap is handled before the test goes on.
        /// </summary>
        private static void TapOn(UIBase.NComponent.CUIButton button)
        {
            Input.Tap(button.gameObject);
            Play.Wait(2);
        }
    }
}
