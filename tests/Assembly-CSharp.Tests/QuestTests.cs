/*
 * Drives the Field01 guide's quest dialog and the quest menu, checking the client's screens
 * against the quest tree and the server's log lines. Dialog and menu rows are read through their
 * list items and tapped by TapOn, which reaches a row's own button component instead of a scene
 * path. The first test takes and gives up the shells quest (22301) and checks the level-locked
 * wolves quest (22303). The second takes the letter quest (22302), hands it in through the
 * player's own dialog, and then shows the shells quest offers no hand-in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class QuestTests
    {
        // The guide of Field01 offers the quests of the player's level: its dialog lists them, one
        // is accepted and the server stand-in starts it with the shells of its goal that the bag
        // holds, the main interface's alarm and the quest menu show it with its goal's progress,
        // and the menu gives it up; a quest above the player's level is not offered, and the menu
        // shows how many levels it still needs and keeps its navigation and give-up closed.
        [Fact]
        public void TheGuideGivesAQuestThatTheMenuFollowsAndGivesUp()
        {
            Isolated.Run(typeof(QuestTests), nameof(TakeAndGiveUpAQuest));
        }

        private static void TakeAndGiveUpAQuest()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var quests = Logic.Static.Entity.User.Property.Quest;
                Play.Until(() => null != GameObject.Find("QuestBalloon"), "the guide's quest mark");

                Play.Tap("QuestBalloon");
                Play.Until(() => null != field.QuestDialog && null != field.QuestDialog.Control && field.QuestDialog.Control.MenuSet.activeSelf, "the guide's quest list");
                var rows = field.QuestDialog.Control.MenuQuestList.ListItem.Select(row => row.Item as NGameObject.NControl.NQuestDialog.QuestDialogItem).ToList();
                // The rows come in this order, shells quest first, so rows[0] is the one tapped
                // next.
                Assert.Equal(new[] { "Shells for the Guide", "A Letter to Field02" }, rows.Select(row => row.TitleText.Label.text));
                TapOn(rows[0].SelectButton);
                Play.Until(() => field.QuestDialog.Control.CommandSet.activeSelf, "the shells quest's offer");
                // EndsWith allows for text placed before the guide's words in the body label.
                Assert.EndsWith("Snail shells mend my roof. Will you bring me five?", field.QuestDialog.Control.CommandRightBodyText.Label.text);
                Play.Tap("CommandRightAcceptButton");
                Play.Until(() => quests.TaskTree.ContainsKey(22301), "the shells quest started");
                // The goal's 3/5 counts the shells the bag already holds when the quest starts.
                Assert.True(Play.ServerSaid("CQ_Talk: Hero1 takes Quest_Herbs from Npc_Guide, goal 3/5, 1 running"));
                Play.Tap("TalkConfirmButton");
                Play.Until(() => null == field.QuestDialog, "the dialog closed");
                // The goal counts the three shells a new character starts with.
                Assert.Equal(3, quests.TaskTree[22301].PassiveTree[0].Count);
                var alarm = field.MainInterface.Control.QuestAlarm;
                // The main interface's alarm follows the running quest with its title and one goal
                // row.
                Play.Until(() => alarm.ActiveSet.activeSelf, "the quest alarm");
                Assert.EndsWith("Shells for the Guide", alarm.QuestTitleText.Label.text);
                Assert.Contains("Snail Shell 3/5", (alarm.PassiveList.ListItem.Single().Item as NGameObject.NControl.NMainInterface.NQuestAlarm.QuestAlarmItem).PassiveText.Label.text);

                Play.Tap("QuestMenu/Button");
                Play.Until(() => null != field.QuestMenu && null != field.QuestMenu.Control, "the quest menu");
                var menu = field.QuestMenu.Control;
                // The recommended list holds only the running quest; the other list holds the
                // quests still waiting.
                var running = menu.RecommendQuestList.ListItem.Select(row => row.Item as NGameObject.NControl.NQuestMenu.QuestItem).Single();
                Assert.Equal(22301, running.TaskFlyweight.QuestIndex);
                var waiting = menu.QuestList.ListItem.Select(row => row.Item as NGameObject.NControl.NQuestMenu.QuestItem).ToList();
                // Sorted before comparing, so the menu's display order does not matter.
                Assert.Equal(new ushort[] { 22302, 22303 }, waiting.Select(row => row.TaskFlyweight.QuestIndex).OrderBy(index => index));

                // Level 1 is four levels short of the wolves quest.
                TapOn(waiting.Single(row => 22303 == row.TaskFlyweight.QuestIndex).SelectButton);
                // For a quest not yet taken, the disabled panel shows the levels still needed, and
                // give-up and navigation stay hidden.
                Assert.True(menu.QuestDisableSet.activeSelf);
                Assert.Equal("4 more levels to start it.", menu.QuestDisableText.Label.text);
                Assert.False(menu.GiveupEnableButton.gameObject.activeSelf);
                Assert.False(menu.NavigationEnableButton.gameObject.activeSelf);

                TapOn(running.SelectButton);
                // Picks the single info row that shows a goal value, the shell count.
                var goal = menu.InfoList.ListItem.Select(row => row.Item as NGameObject.NControl.NQuestMenu.QuestInfoItem).Single(row => row.ItemValueSet.activeSelf);
                Assert.Contains("Snail Shell 3/5", goal.ItemValueText.Label.text);
                Play.Tap("GiveupEnableButton");
                Play.Tap("QuestGiveupPopup/ConfirmButton");
                // An empty task tree shows that the give-up reached the server and its answer came
                // back.
                Play.Until(() => 0 == quests.TaskTree.Count, "the shells quest given up");
                Assert.True(Play.ServerSaid("CQ_Giveup: Hero1 gives Quest_Herbs up, 0 running"));
                Assert.False(menu.QuestGiveupPopup.gameObject.activeSelf);
                // The alarm falls back to its empty state once no quest is running.
                Play.Until(() => alarm.EmptySet.activeSelf, "the quest alarm emptied");
            }
            finally
            {
                Play.Stop();
            }
        }

        // The guide's letter quest is handed in by the player itself: once taken, the player's own
        // dialog offers its last step, whose completion the server stand-in answers with the
        // quest's end and its pay, shown by the reward popup; the shells quest, whose goal the bag
        // does not hold yet, offers no hand-in.
        [Fact]
        public void TheLetterIsHandedInForItsPay()
        {
            Isolated.Run(typeof(QuestTests), nameof(HandInTheLetter));
        }

        private static void HandInTheLetter()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var quests = Logic.Static.Entity.User.Property.Quest;
                Play.Until(() => null != GameObject.Find("QuestBalloon"), "the guide's quest mark");
                Play.Tap("QuestBalloon");
                Play.Until(() => null != field.QuestDialog && null != field.QuestDialog.Control && field.QuestDialog.Control.MenuSet.activeSelf, "the guide's quest list");
                // Row 1 is the letter quest, second in the guide's list.
                TapOn((field.QuestDialog.Control.MenuQuestList.ListItem[1].Item as NGameObject.NControl.NQuestDialog.QuestDialogItem).SelectButton);
                // This offer is accepted through TalkAcceptButton, not the command set the shells
                // quest used.
                Play.Until(() => field.QuestDialog.Control.TalkAcceptButton.gameObject.activeSelf, "the letter quest's offer");
                Play.Tap("TalkAcceptButton");
                Play.Until(() => quests.TaskTree.ContainsKey(22302), "the letter quest started");
                Play.Tap("TalkConfirmButton");

                // After the letter quest is taken, a dialog opens again with the complete button;
                // the owner check below shows it belongs to the player, not the guide.
                Play.Until(() => null != field.QuestDialog && null != field.QuestDialog.Control && field.QuestDialog.Control.TalkCompleteButton.gameObject.activeSelf, "the player's own hand-in");
                Assert.Same(Logic.Static.Entity.User, field.QuestDialog.OwnerAgent);
                Play.Tap("TalkCompleteButton");
                // Waits for both the history entry and 1300 money, the starting 1000 plus the 300
                // pay.
                Play.Until(() => quests.HistoryTree.ContainsKey(22302) && 1300 == Logic.Static.Entity.User.Bag.Money, "the letter quest ended and paid");
                Assert.True(Play.ServerSaid("CQ_Self: Hero1 ends Quest_Letter handed in to itself, paid 300, money 1300"));
                Play.Until(() => null != field.QuestRewardPopup && null != field.QuestRewardPopup.Control, "the reward popup");
                // Passing true also returns inactive rows, so the popup's RewardItem is excluded,
                // leaving the one real reward.
                var rewards = field.QuestRewardPopup.Control.GetComponentsInChildren<NGameObject.NControl.NQuestRewardPopup.QuestRewardItem>(true).Where(item => item != field.QuestRewardPopup.Control.RewardItem);
                Assert.Equal("[777777]300 Money", rewards.Single().NameText.Label.text);
                // The dialog's confirm goes first, then the popup's own ConfirmButton closes the
                // reward popup.
                Play.Tap("TalkConfirmButton");
                TapOn(field.QuestRewardPopup.Control.ConfirmButton);
                Play.Until(() => null == field.QuestRewardPopup, "the reward popup closed");

                Play.Tap("QuestBalloon");
                // With the letter quest done, the guide goes straight to the shells offer instead
                // of a list.
                Play.Until(() => null != field.QuestDialog && null != field.QuestDialog.Control && field.QuestDialog.Control.CommandSet.activeSelf, "the shells quest's offer");
                Play.Tap("CommandRightAcceptButton");
                Play.Until(() => quests.TaskTree.ContainsKey(22301), "the shells quest started");
                Play.Tap("TalkConfirmButton");
                // Sixty frames give a hand-in dialog time to open; none must, because the bag
                // holds only 3 of the 5 shells.
                Play.Wait(60);
                Assert.Null(field.QuestDialog);
                // Still one CQ_Self line, the letter quest's.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("CQ_Self")));
            }
            finally
            {
                Play.Stop();
            }
        }

        /// <summary>
        /// Taps the button's own game object and waits two frames for the tap to take effect.
        /// </summary>
        private static void TapOn(UIBase.NComponent.CUIButton button)
        {
            Input.Tap(button.gameObject);
            Play.Wait(2);
        }
    }
}
