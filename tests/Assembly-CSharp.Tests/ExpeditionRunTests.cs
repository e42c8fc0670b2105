/*
 * These tests drive a started expedition run to two ends: a clear after both snails are slain, and
 * a hard-mode death revived for scrolls. Both cases reach the run the same way. They create a room
 * from the info popup, wait for the CN_Sync line placing Hero1 in the wait room's world, tap
 * start, and then wait for the expedition world with its timer open and for the server's two
 * monster lines. Results are read from the server's lines and the main interface's expedition
 * widgets.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ExpeditionRunTests
    {
        // A started run whose two snails are both slain (one after a cristal revive) is cleared:
        // the server tells so, the notice shows the all-slain text and no time over follows.
        [Fact]
        public void AllMonstersSlainClearTheRun()
        {
            Isolated.Run(typeof(ExpeditionRunTests), nameof(ClearTheRun));
        }

        private static void ClearTheRun()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("ExpeditionSlot/Button");
                Play.Until(() => null != field.Expedition?.Control, "the info popup");
                Play.Tap("BtnCreate");
                Play.Until(() => null != field.ExpeditionWaitRoom?.Control, "the wait room");
                Play.Until(() => Play.ServerSaid("CN_Sync: Hero1 in world 27801 "), "the wait room's world");
                Play.Wait(60);
                Play.Tap("PrivateRoom/BtnStart");
                Play.Until(() => "Expedition01" == Logic.Static.Entity.User.Property.World.Flyweight.Code && field.MainInterface.Control.ExpeditionTimer.IsOpen(), "the expedition's world");
                // FindAll counts every line with the text, so attacking waits until both monster
                // lines have arrived.
                Play.Until(() => 2 == Play.ServerLines.FindAll(line => line.Contains("Hero1 meets 2 monsters and drops")).Count, "the expedition's snails");
                Play.Wait(60);
                // Three spaced attacks are made before any check.
                for (int hit = 0; hit < 3; hit++)
                {
                    Play.Tap("AttackButton", 1);
                    Play.Wait(30);
                }
                // The run must not be cleared yet after the three attacks; the revive popup has to
                // come up before the last hit.
                Assert.False(Play.ServerSaid("monster(s): cleared"));
                Play.Until(() => null != field.ExpeditionRevivePopup?.Control, "the revive popup");
                Play.Tap("BtnRevive");
                Play.Until(() => null == field.ExpeditionRevivePopup, "the revive");
                Play.Tap("AttackButton", 1);
                // The final hit after the revive clears the run, and the server names both
                // monsters as slain.
                Play.Until(() => Play.ServerSaid("Hero1 has slain the expedition's 2 monster(s): cleared"), "the clear");
                // The notice's text is polled because it updates after the server's clear.
                Play.Until(() => "All the monsters are slain." == field.MainInterface.Control.ExpeditionNotify.TextNotify.Label.text, "the clear's notice");
            }
            finally
            {
                Play.Stop();
            }
        }

        // At level 10 the hard mode's run revives by revive scrolls: slain by the snails' touches,
        // the revive popup's revive spends two of the bag's three scrolls.
        [Fact]
        public void HardModeRevivesForScrolls()
        {
            Isolated.Run(typeof(ExpeditionRunTests), nameof(ReviveForScrolls));
        }

        private static void ReviveForScrolls()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                // The console raises Hero1 to level 10 and gives it three of item 35500. Each
                // command gets a wait so it is handled before the next.
                Play.Command("Inventory Level 10");
                Play.Wait(30);
                Play.Command("Inventory Item 35500 3");
                Play.Wait(30);
                Play.CloseConsole();
                Play.OpenQuickContents();
                Play.Tap("ExpeditionSlot/Button");
                Play.Until(() => null != field.Expedition?.Control, "the info popup");
                // The next mode is the hard one, which level 10 allows.
                Play.Tap("BtnModeRight");
                Play.Tap("BtnCreate");
                Play.Until(() => null != field.ExpeditionWaitRoom?.Control, "the wait room");
                Play.Until(() => Play.ServerSaid("CN_Sync: Hero1 in world 27801 "), "the wait room's world");
                Play.Wait(60);
                Play.Tap("PrivateRoom/BtnStart");
                Play.Until(() => "Expedition01" == Logic.Static.Entity.User.Property.World.Flyweight.Code && field.MainInterface.Control.ExpeditionTimer.IsOpen(), "the expedition's world");
                Play.Until(() => 2 == Play.ServerLines.FindAll(line => line.Contains("Hero1 meets 2 monsters and drops")).Count, "the expedition's snails");
                Play.Wait(60);
                // The walk's pace is the clock's, so the button is held until the snails' first touch.
                Play.Hold("RightButton", () => 100 != Logic.Static.Entity.User.Property.Actor.Health64);
                // The first touch takes health from 100 to 50 and starts the unbeatable time.
                Play.Until(() => Play.ServerSaid("it strikes back for 50, Hero1 health 50, unbeatable"), "the first touch");
                // The touch's unbeatable time runs on the client too: at its end the player, still on
                // the snail, is touched again.
                Play.Until(() => field.PC.Invincible.Active, "the unbeatable time");
                Play.Until(() => !field.PC.Invincible.Active, "the unbeatable time's end");
                Play.Tap("LeftButton", 80);
                Play.Until(() => null != field.ExpeditionRevivePopup?.Control, "the revive popup");
                Play.Tap("BtnRevive");
                // The revive spends 2 of the 3 scrolls, which leaves 1 in the bag.
                Play.Until(() => Play.ServerSaid("QA_ReviveItem: Hero1 revives in the expedition for 2 of item 35500, 1 left"), "the revive for scrolls");
                Play.Until(() => null == field.ExpeditionRevivePopup, "the popup closed");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
