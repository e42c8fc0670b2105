using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ReviveRepliesTests
    {
        private static void Tap(string name, int frames)
        {
            UnityEngine.Input.Tap(UnityEngine.GameObject.Find(name), frames);
            Play.Wait(frames + 2);
        }

        // Into the field with the revive scrolls of Field01's CashRevive row (FieldRevive: two a
        // revive) given by the console, then killed by the second snail as in ReviveTests, until
        // the revive popup is open over the tomb.
        private static void DieWithScrolls(int scrolls)
        {
            Play.EnterField("Hero1");
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            var user = Logic.Static.Entity.User;
            Tap("RightButton", 2);
            Play.Wait(20);
            Play.OpenConsole();
            Play.Command("Inventory Item 35500 " + scrolls);
            Play.Until(() => scrolls == Scrolls(), "the scrolls in the bag");
            Play.CloseConsole();
            // The walk's pace is the clock's, so each button is held until the player is where it goes.
            Play.Hold("LeftButton", () => field.PC.transform.position.x <= 30);
            Tap("AttackButton", 1);
            Play.Until(() => 50 == user.Property.Actor.Health64, "the first strike");
            Play.Wait(30);
            Tap("AttackButton", 1);
            Play.Until(() => Play.ServerSaid("dies and drops"), "the first snail's death");
            Play.Hold("RightButton", () => field.PC.transform.position.x >= 80);
            Tap("AttackButton", 1);
            Play.Until(() => field.PC.ActionNew.IsDead && null != field.RevivePopup && null != field.RevivePopup.Control, "the tomb and the revive popup");
        }

        private static int Scrolls()
        {
            var row = Logic.NTable.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex(35500);
            return NGameProcess.NField.NFunction.Common.GetPeriodItemStackCount(row);
        }

        // The revive popup's cash revive button in Field01 (a CashRevive row of the Item type)
        // shows the scrolls held; with three, it revives the player where it lies for two at the
        // server stand-in (CQ_ReviveItem), which takes them off the bag.
        [Fact]
        public void TheScrollReviveSpendsTwoScrolls()
        {
            Isolated.Run(typeof(ReviveRepliesTests), nameof(ScrollRevive));
        }

        private static void ScrollRevive()
        {
            Play.Start(true);
            try
            {
                DieWithScrolls(3);
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var user = Logic.Static.Entity.User;
                Play.Until(() => "3" == field.RevivePopup.Control.RequiredCash.Label.text, "the scrolls shown");

                UnityEngine.Input.Tap(field.RevivePopup.Control.CashReviveButton.gameObject);
                Play.Until(() => !field.PC.ActionNew.IsDead && 100 == user.Property.Actor.Health64, "the revived player");
                Assert.True(Play.ServerSaid("CQ_ReviveItem: Hero1 revives at"));
                Assert.True(Play.ServerSaid("for 2 of item 35500, 1 left"));
                Play.Until(() => 1 == Scrolls(), "the scrolls spent");
                Assert.Null(field.RevivePopup);
            }
            finally
            {
                Play.Stop();
            }
        }

        // With one scroll, fewer than a revive takes, the button says so and sends nothing: the
        // player stays in its tomb with its scroll, and the plain revive still brings it back.
        [Fact]
        public void OneScrollIsNotEnoughToRevive()
        {
            Isolated.Run(typeof(ReviveRepliesTests), nameof(TooFewScrolls));
        }

        private static void TooFewScrolls()
        {
            Play.Start(true);
            try
            {
                DieWithScrolls(1);
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => "1" == field.RevivePopup.Control.RequiredCash.Label.text, "the scroll shown");

                UnityEngine.Input.Tap(field.RevivePopup.Control.CashReviveButton.gameObject);
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == "You do not have enough revive scrolls."), "the lack message");
                Play.Wait(30);
                Assert.True(field.PC.ActionNew.IsDead);
                Assert.False(Play.ServerSaid("CQ_ReviveItem"));
                Assert.Equal(1, Scrolls());

                UnityEngine.Input.Tap(field.RevivePopup.Control.ReviveButton.gameObject);
                Play.Until(() => !field.PC.ActionNew.IsDead, "the plain revive");
            }
            finally
            {
                Play.Stop();
            }
        }
            // In the elite dungeon's world (EliteSnail01, a ReviveCount of 1) the slain player gets the
        // revive limit popup, whose revive takes two of the three scrolls of the dungeon's
        // CashRevive row (EliteRevive) at the server stand-in (NElite.CQ_ItemRevive); slain again
        // with the one left, the same revive opens the store's prompt instead and sends nothing.
        [Fact]
        public void TheEliteDungeonsReviveSpendsItsScrolls()
        {
            Isolated.Run(typeof(ReviveRepliesTests), nameof(EliteRevive));
        }

        private static void EliteRevive()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var user = Logic.Static.Entity.User;
                Tap("RightButton", 2);
                Play.Wait(20);
                Play.OpenConsole();
                Play.Command("Inventory Item 35500 3");
                Play.Until(() => 3 == Scrolls(), "the scrolls in the bag");
                Play.CloseConsole();
                Play.OpenQuickContents();
                Play.Tap("EliteDungeonSlot/Button");
                Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control, "the elite lobby");
                Play.Tap("elitedungeon(Clone)/BtnCreate");
                Play.Until(() => "EliteWait01" == field.World.Flyweight?.Code && null != field.EliteWaitRoom && null != field.EliteWaitRoom.Control, "the wait room");
                Play.Tap("PrivateRoom/BtnStart");
                Play.Until(() => "EliteSnail01" == field.World.Flyweight?.Code && null == field.EliteBossWarning, "the dungeon");
                Play.Until(() => 2 == Play.ServerLines.Count(line => line.Contains("Hero1 meets 2 monsters and drops")), "the dungeon's snails");

                SlainBySnails(field);
                Play.Until(() => null != field.ReviveLimitPopup && null != field.ReviveLimitPopup.Control, "the revive limit popup");
                UnityEngine.Input.Tap(field.ReviveLimitPopup.Control.BtnRevive.btnRevive.gameObject);
                Play.Until(() => !field.PC.ActionNew.IsDead && 100 == user.Property.Actor.Health64, "the revived player");
                Assert.True(Play.ServerSaid("CQ_ItemRevive: Hero1 revives in elite dungeon 27701 at"));
                Play.Until(() => 1 == Scrolls(), "the scrolls spent");
                Assert.Equal(2, user.Property.Elite.GetCashReviveCount());
                Assert.Null(field.ReviveLimitPopup);

                SlainBySnails(field);
                Play.Until(() => null != field.ReviveLimitPopup && null != field.ReviveLimitPopup.Control, "the revive limit popup again");
                UnityEngine.Input.Tap(field.ReviveLimitPopup.Control.BtnRevive.btnRevive.gameObject);
                Play.Until(() => null != field.ReviveNotifyPopup && null != field.ReviveNotifyPopup.Control, "the store's prompt");
                // A revive sent would be answered well within half a second on the clock.
                var clock = System.Diagnostics.Stopwatch.StartNew();
                Play.Until(() => 500 <= clock.ElapsedMilliseconds, "half a second");
                Assert.True(field.PC.ActionNew.IsDead);
                Assert.Single(Play.ServerLines, line => line.Contains("CQ_ItemRevive"));
                Assert.Equal(1, Scrolls());
            }
            finally
            {
                Play.Stop();
            }
        }

        // In the quest dungeon's world (SnailQuestDungeon, a ReviveCount of 1) the revive limit
        // popup's revive takes two scrolls of its QuestDungeon row's CashRevive row (QuestRevive) at
        // the server stand-in (NThemaDungeon.QA_ItemRevive), and the run goes on.
        [Fact]
        public void TheQuestDungeonsReviveSpendsItsScrolls()
        {
            Isolated.Run(typeof(ReviveRepliesTests), nameof(QuestDungeonRevive));
        }

        private static void QuestDungeonRevive()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var user = Logic.Static.Entity.User;
                Tap("RightButton", 2);
                Play.Wait(20);
                Play.OpenConsole();
                Play.Command("Inventory Item 35500 2");
                Play.Until(() => 2 == Scrolls(), "the scrolls in the bag");
                Play.CloseConsole();
                Play.OpenQuickContents();
                Play.Tap("QuestDungeonSlot/Button");
                Play.Until(() => null != field.QuestDungeon && null != field.QuestDungeon.Control, "the quest dungeon's entry");
                Play.Tap("questdungeon(Clone)/CreateButton");
                Play.Until(() => null != field.QuestDungeonWaitRoom && null != field.QuestDungeonWaitRoom.Control, "the wait room");
                Play.Tap("PrivateRoom/BtnStart");
                Play.Until(() => "SnailQuestDungeon" == field.World.Flyweight?.Code && null != field.QuestDungeonPanel && null != field.QuestDungeonPanel.Control, "the quest dungeon's panel");
                Play.Until(() => 2 == Play.ServerLines.Count(line => line.Contains("Hero1 meets 2 monsters and drops")), "the dungeon's snails");

                SlainBySnails(field);
                Play.Until(() => null != field.ReviveLimitPopup && null != field.ReviveLimitPopup.Control, "the revive limit popup");
                UnityEngine.Input.Tap(field.ReviveLimitPopup.Control.BtnRevive.btnRevive.gameObject);
                Play.Until(() => !field.PC.ActionNew.IsDead && 100 == user.Property.Actor.Health64, "the revived player");
                Assert.True(Play.ServerSaid("QA_ItemRevive: Hero1 revives in quest dungeon 27730 at"));
                Play.Until(() => 0 == Scrolls(), "the scrolls spent");
                Assert.Null(field.ReviveLimitPopup);
                Assert.Equal("SnailQuestDungeon", field.World.Flyweight.Code);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The mini dungeon's exit popup's go out leaves for Field01 with the run kept: the mini
        // dungeon menu then opens the continue popup, whose confirm takes the player back into the
        // dungeon with the run's time left at the server stand-in (QA_ContinueChallenge).
        [Fact]
        public void AMiniDungeonRunLeftByGoingOutIsContinued()
        {
            Isolated.Run(typeof(ReviveRepliesTests), nameof(ContinueTheRun));
        }

        private static void ContinueTheRun()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var miniDungeon = Logic.Static.Entity.User.Property.MiniDungeon;
                Play.Tap("MiniDungeonMenu/Button");
                Play.Until(() => null != field.NewMiniDungeonPopup?.Control, "the entry popup");
                Play.Tap("PlayTime1");
                Play.Tap("BtnEnter");
                Play.Tap("BtnConfirm");
                Play.Until(() => "MiniDungeon01" == field.World.Flyweight?.Code && null != field.NewMiniDungeon?.Control, "the dungeon's world and screen");

                Play.Tap("MiniDungeonExitButton");
                Play.Until(() => null != field.MiniDungeonExitPopup?.Control, "the exit popup");
                Play.Tap("BtnGoOut");
                Play.Until(() => "Field01" == field.World.Flyweight?.Code && null == field.NewMiniDungeon, "back in Field01");
                Assert.True(Play.ServerSaid("CQ_Respawn: Hero1 goes out of the mini dungeon to place"));
                Play.Until(() => 2 == Play.ServerLines.Count(line => line.Contains("CN_Sync: Hero1 in world 1 ")), "Field01's world synced again");
                Play.Wait(60);

                Play.Tap("MiniDungeonMenu/Button");
                Play.Until(() => null != field.NewMiniDungeonPopup?.Control && field.NewMiniDungeonPopup.Control.ContinuePopup.gameObject.activeInHierarchy, "the continue popup");
                Assert.False(field.NewMiniDungeonPopup.Control.InfoPopup.gameObject.activeInHierarchy);
                UnityEngine.Input.Tap(field.NewMiniDungeonPopup.Control.ContinuePopup.BtnConfirm.gameObject);
                Play.Until(() => "MiniDungeon01" == field.World.Flyweight?.Code && null != field.NewMiniDungeon?.Control, "the dungeon again");
                Assert.True(Play.ServerSaid("QA_ContinueChallenge: Hero1 continues the mini dungeon"));
                Assert.InRange(miniDungeon.RemainSec, 1, 599);
                Assert.Equal(0, miniDungeon.RemainTicket);
                Assert.Null(field.NewMiniDungeonPopup);
            }
            finally
            {
                Play.Stop();
            }
        }

        // Walks out of the first snail's touch box (x 150 up, the snail at 200) and back into it,
        // by where the player stands, each button held on the clock until the player is there (or
        // slain on the way in): the walker moves by the clock, so a tap of so many frames walks no
        // set length. Standing in it, the touch and, at each end of the unbeatable time, the touch
        // still held strike until the player is slain.
        private static void SlainBySnails(NGameObject.NObject.Field field)
        {
            Play.Hold("LeftButton", () => field.PC.ActionNew.Walker.Absolute.x <= 130);
            Play.Hold("RightButton", () => field.PC.ActionNew.Walker.Absolute.x >= 170 || field.PC.ActionNew.IsDead);
            Play.Until(() => field.PC.ActionNew.IsDead, "the player slain");
        }
    }
}
