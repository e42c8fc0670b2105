using System.Diagnostics;
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class HuntQuestTests
    {
        // At level 10 the guide of Field01 offers the snail hunt: its self handled step counts the
        // snails the player slays (the server's SN_Update), the quest menu's navigation hunts them
        // (CN_EnableAutoHunt), a hand-in before three are slain is refused, and the guide takes the
        // hunt in once they are, with its reward money.
        [Fact]
        public void TheGuidesSnailHuntCountsKillsAndIsHandedIn()
        {
            Isolated.Run(typeof(HuntQuestTests), nameof(Hunt));
        }

        private static void Hunt()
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
                Play.Until(() => Play.ServerSaid("Level : 10"), "level 10");
                Play.CloseConsole();
                Play.Wait(30);

                SelectHunt(field);
                Play.Until(() => field.QuestDialog.Control.TalkAcceptButton.gameObject.activeSelf, "the hunt's offer");
                Play.Tap("TalkAcceptButton");
                Play.Until(() => quests.TaskTree.ContainsKey(36701), "the hunt started");
                Play.Tap("TalkConfirmButton");
                // The player's own dialog hands the first step in with its confirm, a step following.
                Play.Until(() => null != field.QuestDialog && null != field.QuestDialog.Control && Logic.Static.Entity.User == field.QuestDialog.OwnerAgent && field.QuestDialog.Control.TalkConfirmButton.gameObject.activeSelf, "the player's own hand-in");
                Play.Tap("TalkConfirmButton");
                Play.Until(() => quests.TaskTree.ContainsKey(36701) && 1 == quests.TaskTree[36701].TaskFlyweight.SubIndex, "the hunting step");
                Assert.True(Play.ServerSaid("CQ_Self: Hero1 hands step 0 of Quest_Hunt in to itself, goal 0/3"));

                Play.Tap("QuestMenu/Button");
                Play.Wait(30);
                Play.Tap("RecommendQuestList1/ScrollView/Item(Clone)/SelectButton");
                Play.Wait(10);
                Play.Tap("NavigationEnableButton");
                Play.Until(() => Play.ServerSaid("CN_EnableAutoHunt: Hero1 auto hunts monster 22201 for Quest_Hunt step 1, 0/3"), "the navigation's hunt");

                var passive = quests.TaskTree[36701].PassiveTree[0];
                Play.Tap("AttackButton", 1);
                Play.Until(() => 1 == passive.Count, "one snail counted");
                // The guide's list offers no hand-in yet; one sent all the same is refused.
                Play.Tap("QuestBalloon");
                Play.Until(() => null != field.QuestDialog && null != field.QuestDialog.Control && field.QuestDialog.Control.MenuSet.activeSelf, "the guide's quest list");
                Assert.DoesNotContain(field.QuestDialog.Control.MenuQuestList.ListItem, row => 36701 == (row.Item as NGameObject.NControl.NQuestDialog.QuestDialogItem).TaskFlyweight.QuestIndex);
                Logic.NPerform.NGame.NQuest.CQ_Talk.Send(field.QuestDialog.OwnerAgent.Handle, 36701, 2);
                Play.Until(() => Play.ServerSaid("CQ_Talk: refused, Hero1 has slain 1 of 3 monsters 22201"), "the early hand-in refused");
                Assert.Equal(1, quests.TaskTree[36701].TaskFlyweight.SubIndex);
                Play.Key(KeyCode.Escape);
                Play.Until(() => null == field.QuestDialog, "the dialog closed");

                // Snails stand again five seconds after they are slain, on the server's clock: the
                // attacks go on until two more are counted or a minute has passed on the clock.
                Stopwatch clock = Stopwatch.StartNew();
                while (passive.Count < 3 && clock.Elapsed.TotalSeconds < 60)
                {
                    Play.Tap("AttackButton", 1);
                    Play.Wait(60);
                }
                Assert.Equal(3, passive.Count);
                Assert.True(Play.ServerSaid("counted for Quest_Hunt 3/3"));
                long money = bag.Money;

                SelectHunt(field);
                Play.Until(() => field.QuestDialog.Control.TalkCompleteButton.gameObject.activeSelf, "the hunt's hand-in");
                Play.Tap("TalkCompleteButton");
                Play.Until(() => quests.HistoryTree.ContainsKey(36701) && money + 700 == bag.Money, "the hunt ended and paid");
                Assert.True(Play.ServerSaid("CQ_Talk: Hero1 ends Quest_Hunt handed in to Npc_Guide, paid 700"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The guide's quest mark, then the hunt in its dialog's list.
        private static void SelectHunt(NGameObject.NObject.Field field)
        {
            Play.Tap("QuestBalloon");
            Play.Until(() => null != field.QuestDialog && null != field.QuestDialog.Control && field.QuestDialog.Control.MenuSet.activeSelf, "the guide's quest list");
            var hunt = field.QuestDialog.Control.MenuQuestList.ListItem.Select(row => row.Item as NGameObject.NControl.NQuestDialog.QuestDialogItem).First(item => 36701 == item.TaskFlyweight.QuestIndex);
            Input.Tap(hunt.SelectButton.gameObject);
            Play.Wait(2);
        }
    }
}
