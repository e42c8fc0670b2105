/*
 * These tests cover the combined duty popup's event tab with the LaunchingEvent contents served,
 * which Play.Start turns on through its argument. One case checks the listing and the two reward
 * taps that the client turns away on its own. The other links the account through the association
 * popup, moves channel, and takes a reward that the server pays. Both cases wait for the account's
 * event TaskTree to hold five tasks before they touch the UI. Both also share Row, Shown and
 * TapOn, which match list rows, system messages and button taps by exact values.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using ListItem = NGameObject.NControl.NCombinedDuty.CombinedDutyListItem;
using TabItem = NGameObject.NControl.NCombinedDuty.CombinedDutyMajorTabListItem;

namespace AssemblyCSharp.Tests
{
    public class EventDutyTests
    {
        // With the launching event served, the menu's event entry opens the event popup with the
        // event duty tab, which lists the event tab's tasks with the account's counts; an unfinished
        // task's reward only shows its notice, and a finished one of an account not linked online
        // asks the link: neither asks the server.
        [Fact]
        public void TheEventDutyTabListsTheEventTasks()
        {
            Isolated.Run(typeof(EventDutyTests), nameof(ListEventDuties));
        }

        private static void ListEventDuties()
        {
            Play.Start(true, "--contents LaunchingEvent");
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // The served counts must arrive first, because the progress texts checked below
                // show exactly these numbers.
                Play.Until(() => Play.ServerSaid("32100 1/1, 32101 1/5"), "the event tasks' counts");
                // Five tasks means the three event tasks of the time (31001 to 31003) plus the
                // launching event's two.
                Play.Until(() => 5 == Logic.Static.Entity.Account.EventDuty.TaskTree.Count, "the event tasks");

                Play.Tap("MenuButton");
                Play.Tap("Event/Button");
                Play.Until(() => null != field.CombinedDutyPopup && null != field.CombinedDutyPopup.Control, "the event popup");
                var popup = field.CombinedDutyPopup.Control;
                // The event tab is taken to be the last major tab, so adding a tab after it would
                // break this lookup.
                TabItem tab = popup.CombinedDutyMajorTabList.ListItem.Select(row => row.Item as TabItem).Last();
                Assert.Equal("에반 온라인 연동", tab.ActiveTabTitle.Label.text);
                TapOn(tab.Button);
                // The page lists every event task of the time (the launching event's ones too) by order.
                ListItem[] rows = popup.EventUILIst.ListItem.Select(row => row.Item as ListItem).Skip(3).ToArray();
                // This checks every row's index in list order. The Skip(3) above drops the first
                // three rows, which leaves rows[0] as 32100 and rows[1] as 32101.
                Assert.Equal(new[] { 31001, 31002, 31003, 32100, 32101 }, popup.EventUILIst.ListItem.Select(row => (int)(row.Item as ListItem).DutyIndex));
                Assert.Equal(new[] { "Online Level", "Online Attendance" }, rows.Select(row => row.sortTitle.Label.text));
                Assert.Equal("[777777]Attend 5 days while the event lasts", rows[1].description.Label.text);
                // The colour tags are part of the compared text. A finished count is coloured as a
                // whole, while an unfinished one colours only its count.
                Assert.Equal("[FFA0A0]1 / 1", rows[0].progressText.text);
                Assert.Equal("[FDF077]1[-] / 5", rows[1].progressText.text);

                // 32101 stands at 1 of 5, so its reward tap should only bring up the unfinished
                // notice.
                TapOn(rows[1].BtnReward);
                Play.Until(() => Shown(field, "This mission is not finished yet."), "the unfinished task's notice");
                // 32100 is finished, but the account is not linked yet, so the tap only asks for
                // the link.
                TapOn(rows[0].BtnReward);
                Play.Until(() => Shown(field, "Link your online account to take this reward."), "the link's notice");
                // Neither tap may reach the server, so no reward request line appears at all.
                Assert.DoesNotContain(Play.ServerLines, line => line.Contains("QA_EventReward"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // An account linked online through the launching event popup's association popup
        // (a wrong password refused) takes a finished event task's reward: the server pays it and
        // the row shows it taken, also after a channel move; an unfinished one still only shows its notice.
        [Fact]
        public void ALinkedAccountTakesAFinishedEventTasksReward()
        {
            Isolated.Run(typeof(EventDutyTests), nameof(TakeAnEventDutysReward));
        }

        private static void TakeAnEventDutysReward()
        {
            Play.Start(true, "--contents LaunchingEvent");
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => 5 == Logic.Static.Entity.Account.EventDuty.TaskTree.Count, "the event tasks");
                // Money is read before the reward so that the exact 200 increase can be checked
                // later.
                long money = Logic.Static.Entity.User.Bag.Money;
                Play.Tap("Support/ActiveButton");
                Play.Tap("LaunchingEvent/Button");
                Play.Until(() => null != field.LaunchingEventReward && null != field.LaunchingEventReward.Control, "the launching event popup");
                Play.Tap("ButtonAssociation");
                Play.Until(() => null != field.AssociationPopup && null != field.AssociationPopup.Control, "the association popup");
                Play.Tap("MaplePage/IDInputButton");
                Play.Type("online1");
                Play.Tap("MaplePage/PWInputButton");
                Play.Type("pass2");
                Play.Tap("MaplePage/LoginButton");
                // A wrong password leaves the popup open with the ID kept, so only the password is
                // typed again.
                Play.Until(() => Shown(field, "Check the online ID and password."), "the wrong password's notice");
                Play.Tap("MaplePage/PWInputButton");
                Play.Type("pass1");
                Play.Tap("MaplePage/LoginButton");
                // A successful link closes the association popup and shows the linked notice.
                Play.Until(() => null == field.AssociationPopup && Shown(field, "Your online account is linked."), "the link");
                Assert.True(Play.ServerSaid("QA_Association: Hero1's account is linked to online account online1"));
                Play.Key(KeyCode.Escape);

                // The link stands after a channel move's field join.
                Play.MoveChannel();
                // The field is read again after the move, so the checks below use the field that
                // the join leaves.
                field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => 5 == Logic.Static.Entity.Account.EventDuty.TaskTree.Count, "the event tasks again");

                Play.Tap("MenuButton");
                Play.Tap("Event/Button");
                Play.Until(() => null != field.CombinedDutyPopup && null != field.CombinedDutyPopup.Control, "the event popup");
                var popup = field.CombinedDutyPopup.Control;
                TapOn((popup.CombinedDutyMajorTabList.ListItem.Last().Item as TabItem).Button);
                TapOn(Row(popup, 32100).BtnReward);
                Play.Until(() => Play.ServerSaid("QA_EventReward: Hero1 took event task 32100: 200 money"), "the reward");
                // The server's payment comes first; the client's money and the row's complete
                // image are then polled together.
                Play.Until(() => money + 200 == Logic.Static.Entity.User.Bag.Money && Row(popup, 32100).buttonCompleteImage.gameObject.activeSelf, "the task shown taken");
                // The task's Received flag is what keeps it shown as taken.
                Assert.True(Logic.Static.Entity.Account.EventDuty.TaskTree[32100].Received);

                TapOn(Row(popup, 32101).BtnReward);
                Play.Until(() => Shown(field, "This mission is not finished yet."), "the unfinished task's notice");
                // Exactly one reward request must appear in the whole run, which shows the
                // unfinished task's tap sent none.
                Assert.Single(Play.ServerLines, line => line.Contains("QA_EventReward"));
            }
            finally
            {
                Play.Stop();
            }
        }

        /// <summary>
        /// Single throws if no row, or more than one row, carries the index, so a missing or
        /// duplicated task fails the test right here.
        /// </summary>
        private static ListItem Row(NGameObject.NControl.CombinedDutyPopup popup, int index)
        {
            return popup.EventUILIst.ListItem.Select(row => row.Item as ListItem).Single(row => index == row.DutyIndex);
        }

        /// <summary>
        /// Only message items with IsShow set count, and the label must equal the text exactly.
        /// </summary>
        private static bool Shown(NGameObject.NObject.Field field, string text)
        {
            return field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item.IsShow && text == item._text.Label.text);
        }

        /// <summary>
        /// Tapping a button object directly avoids a path lookup. The short wait lets the tap be
        /// handled before the next step reads the UI.
        /// </summary>
        private static void TapOn(UIBase.NComponent.CUIButton button)
        {
            Input.Tap(button.gameObject);
            Play.Wait(2);
        }
    }
}
