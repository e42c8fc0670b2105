using Xunit;

namespace AssemblyCSharp.Tests
{
    public class MiniDungeonPushTests
    {
        private static void Hold(string name, int frames)
        {
            UnityEngine.Input.Tap(UnityEngine.GameObject.Find(name), frames);
            Play.Wait(frames + 2);
        }

        // A snail slain in the mini dungeon's run (hit twice) is counted: the server's kill count
        // and experience notices fill the dungeon's screen with the run's kills and experience.
        [Fact]
        public void KillInRunShowsCountAndExperience()
        {
            Isolated.Run(typeof(MiniDungeonPushTests), nameof(KillInRun));
        }

        private static void KillInRun()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("MiniDungeonMenu/Button");
                Play.Until(() => null != field.NewMiniDungeonPopup?.Control, "the entry popup");
                Play.Tap("PlayTime1");
                Play.Tap("BtnEnter");
                Play.Tap("BtnConfirm");
                Play.Until(() => 2 == Play.ServerLines.FindAll(line => line.Contains("Hero1 meets 2 monsters and drops")).Count, "the dungeon's snails");
                Play.Wait(30);
                // The walk's pace is the clock's: the button is held until the snail at 300 is in reach.
                Play.Hold("RightButton", () => field.PC.ActionNew.Walker.Absolute.x >= 200);
                Hold("AttackButton", 1);
                Play.Until(() => Play.ServerSaid("Hero1 health 50"), "the first strike back");
                Hold("AttackButton", 1);
                var collection = Logic.Static.Entity.User.Property.MiniDungeon.collection;
                Play.Until(() => 60 == collection.Exp, "the run's experience");
                Assert.True(Play.ServerSaid("mini dungeon run 1 kill(s), 60 experience"));
                Assert.Equal(1, collection.CountTree[0]);
                var info = field.NewMiniDungeon.Control.Info;
                Assert.Equal("1", info.TextKillCount.Label.text);
                Assert.Equal("60", info.TextGainExp.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
