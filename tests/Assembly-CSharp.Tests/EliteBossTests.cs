using Xunit;

namespace AssemblyCSharp.Tests
{
    public class EliteBossTests
    {
        // The wait room's start into the elite dungeon's world shows its boss warning as the world
        // opens (the world's Elite change), whose panels slide out and unload it, and frames the
        // screen for the boss fight.
        [Fact]
        public void TheElitesWorldOpensWithItsBossWarning()
        {
            Isolated.Run(typeof(EliteBossTests), nameof(Warning));
        }

        private static void Warning()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("EliteDungeonSlot/Button");
                Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control, "the elite lobby");
                Play.Tap("elitedungeon(Clone)/BtnCreate");
                Play.Until(() => "EliteWait01" == field.World.Flyweight?.Code && null != field.EliteWaitRoom && null != field.EliteWaitRoom.Control, "the wait room");
                Assert.Null(field.EliteBossWarning);

                Play.Tap("PrivateRoom/BtnStart");
                Play.Until(() => null != field.EliteBossWarning && null != field.EliteBossWarning.Control, "the boss warning");
                Play.Until(() => "EliteSnail01" == field.World.Flyweight?.Code && null == field.EliteBossWarning, "the warning's end in the dungeon");
                Assert.True(field.MainInterface.Control.SceneEffect.gameObject.activeSelf);
                Assert.True(field.MainInterface.Control.FinishEffect.gameObject.activeSelf);
            }
            finally
            {
                Play.Stop();
            }
        }

        // As the elite dungeon's world opens, the boss warning's open effect first waits its
        // second's delay on the clock, then slides its panel in, and only then unloads.
        [Fact]
        public void TheBossWarningWaitsItsDelayAsTheWorldOpens()
        {
            Isolated.Run(typeof(EliteBossTests), nameof(WarningDelay));
        }

        private static void WarningDelay()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("EliteDungeonSlot/Button");
                Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control, "the elite lobby");
                Play.Tap("elitedungeon(Clone)/BtnCreate");
                Play.Until(() => "EliteWait01" == field.World.Flyweight?.Code && null != field.EliteWaitRoom && null != field.EliteWaitRoom.Control, "the wait room");
                Play.Tap("PrivateRoom/BtnStart");
                Play.Until(() => "EliteSnail01" == field.World.Flyweight?.Code, "the dungeon's world");
                var clock = System.Diagnostics.Stopwatch.StartNew();
                Play.Until(() => null == field.EliteBossWarning, "the warning's end");
                Assert.True(1000 <= clock.ElapsedMilliseconds, "the warning ended after " + clock.ElapsedMilliseconds + " ms");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
