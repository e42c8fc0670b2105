/*
 * Starts a daily dungeon run from the quick contents and checks that the run panel's timer turns
 * on after the server's SN_DailyDungeonStart. Field reads the current field on every call rather
 * than holding one, so each check sees whichever field is current.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class DailyDungeonRunTests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        // In the boss's world the run's state comes without its timer; the server's
        // SN_DailyDungeonStart then turns the panel's timer on, counting down the run's time.
        [Fact]
        public void DailyDungeonStartIssuesTheRunsTimer()
        {
            Isolated.Run(typeof(DailyDungeonRunTests), nameof(Run));
        }

        private static void Run()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.OpenQuickContents();
                Play.Tap("DailyDungeonSlot/Button");
                // Two bosses listed shows the window has its data; the start button is tapped only
                // after that and a short wait.
                Play.Until(() => null != Field().DailyDungeon && 2 == Field().DailyDungeon.ListItemTree.Count, "the daily dungeon's bosses");
                Play.Wait(30);
                Play.Tap("dailydungeon(Clone)/StartButton");
                // The ?. lets the condition be tested while the panel is still null.
                Play.Until(() => Play.ServerSaid("its timer issued (SN_DailyDungeonStart)") && null != Field().DailyDungeonPanel?.Control, "the run's timer");
                Play.Wait(10);
                Assert.True(Field().DailyDungeonPanel.IsEnableTimer);
                Assert.True(Field().DailyDungeonPanel.Control.Timer.gameObject.activeSelf);
                // Only the start of the label is checked, because the rest changes as the
                // countdown runs.
                Assert.StartsWith("[FFC000]09 : ", Field().DailyDungeonPanel.Control.Timer.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
