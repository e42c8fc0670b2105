/*
 * Drives the game end to end through Play, in an isolated run, to check that the parcel quest's
 * hand-in is answered by the server's remote path. The hero is raised to level 10 by console
 * command, the quest is accepted at the guide, and then the guide's dialog is reopened to hand it
 * in. SelectParcel is called before each dialog step because the dialog has closed in between.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class CombatRepliesTests
    {
        // At level 10 the guide of Field01 offers the parcel quest, whose second task is handled
        // remotely: its hand-in at the guide's dialog is sent from afar (CQ_Remote) and the server
        // stand-in ends the quest with its reward money.
        [Fact]
        public void TheParcelQuestIsHandedInFromAfar()
        {
            Isolated.Run(typeof(CombatRepliesTests), nameof(RemoteHandIn));
        }

        private static void RemoteHandIn()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var quests = Logic.Static.Entity.User.Property.Quest;
                var bag = Logic.Static.Entity.User.Bag;
                Play.Tap("RightButton", 2);
                Play.Wait(20);
                Play.OpenConsole();
                Play.Command("Inventory Level 10");
                // The wait is on the server's reply line rather than the client's level, so the
                // guide's offer is only sought once the server has applied the level. The second
                // argument of Until names what was awaited.
                Play.Until(() => Play.ServerSaid("Level : 10"), "level 10");
                Play.CloseConsole();
                Play.Wait(30);

                SelectParcel(field);
                Play.Until(() => field.QuestDialog.Control.TalkAcceptButton.gameObject.activeSelf, "the parcel quest's offer");
                Play.Tap("TalkAcceptButton");
                Play.Until(() => quests.TaskTree.ContainsKey(36101), "the parcel quest started");
                Play.Tap("TalkConfirmButton");
                Play.Until(() => null == field.QuestDialog, "the dialog closed");
                // Money is read only after the quest has started and the dialog has closed, so the
                // later check counts only the hand-in's reward; for example, 1000 here must become
                // 1500 after.
                long money = bag.Money;

                SelectParcel(field);
                Play.Until(() => field.QuestDialog.Control.TalkCompleteButton.gameObject.activeSelf, "the parcel's hand-in");
                Play.Tap("TalkCompleteButton");
                Play.Until(() => quests.HistoryTree.ContainsKey(36101) && money + 500 == bag.Money, "the parcel quest ended and paid");
                Assert.True(Play.ServerSaid("CQ_Remote: Hero1 ends Quest_Parcel handed in to afar, paid 500"));
                // No CQ_Self line may appear, so the hand-in must go only by the remote path.
                Assert.False(Play.ServerSaid("CQ_Self"));
            }
            finally
            {
                // Play.Stop sits in finally so the session ends even when a wait or an assertion
                // fails.
                Play.Stop();
            }
        }

        // The guide's quest mark, then the parcel quest in its dialog's list.
        private static void SelectParcel(NGameObject.NObject.Field field)
        {
            Play.Tap("QuestBalloon");
            // The dialog and its control are tested for null first, because QuestDialog stays null
            // until the balloon's tap opens it.
            Play.Until(() => null != field.QuestDialog && null != field.QuestDialog.Control && field.QuestDialog.Control.MenuSet.activeSelf, "the guide's quest list");
            // Rows are cast with as, so a row of another kind becomes null and throws on
            // TaskFlyweight. Single also throws unless exactly one row carries quest 36101.
            var parcel = field.QuestDialog.Control.MenuQuestList.ListItem.Select(row => row.Item as NGameObject.NControl.NQuestDialog.QuestDialogItem).Single(item => 36101 == item.TaskFlyweight.QuestIndex);
            Input.Tap(parcel.SelectButton.gameObject);
            Play.Wait(2);
        }
    }
}
