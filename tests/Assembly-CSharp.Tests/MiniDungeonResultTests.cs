using Xunit;

namespace AssemblyCSharp.Tests
{
    public class MiniDungeonResultTests
    {
        private static void Hold(string name, int frames)
        {
            UnityEngine.Input.Tap(UnityEngine.GameObject.Find(name), frames);
            Play.Wait(frames + 2);
        }

        // A mini dungeon run (its time cut to 45 s by the server's setting) with a snail slain is
        // over at its time's end: the result closes the exit popup left open and shows the run's
        // kill as a new best, its best tab the record of the run's play time; the back key confirms
        // it, and the respawn takes the player back to Field01.
        [Fact]
        public void RunOverShowsResultAndConfirmReturns()
        {
            Isolated.Run(typeof(MiniDungeonResultTests), nameof(RunOver));
        }

        private static void RunOver()
        {
            Play.Start(true, "--mini-dungeon-seconds 45");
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
                Play.Until(() => Play.ServerSaid("mini dungeon run 1 kill(s)"), "the kill");
                Play.Tap("MiniDungeonExitButton");
                Play.Until(() => null != field.MiniDungeonExitPopup, "the exit popup");

                var popup = field.NewMiniDungeon.Control.ResultPopup;
                Play.Until(() => popup.gameObject.activeSelf, "the result", 200000);
                Assert.True(Play.ServerSaid("Hero1's mini dungeon run of 10 min is over: 1 kill(s), 60 experience"));
                Assert.Null(field.MiniDungeonExitPopup);
                Assert.Equal("1", popup.TextKillCount.Label.text);
                Assert.Equal("0", popup.TextDeadCount.Label.text);
                Play.Tap("ResultPopup/Tab/Best");
                Assert.True(popup.BestGroup.activeSelf);
                Assert.Equal(600, popup.BestRecordList[0].TypeSecond);
                Assert.Equal("1", popup.BestRecordList[0].TextBestKillCount.Label.text);

                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Until(() => "Field01" == Logic.Static.Entity.User.Property.World.Flyweight.Code, "the way back");
                Assert.True(Play.ServerSaid("CN_ResultConfirm: Hero1 confirms the mini dungeon's result"));
                Assert.True(Play.ServerSaid("CQ_Respawn: Hero1 leaves the mini dungeon after its result to place 22101"));
                Assert.Null(field.NewMiniDungeon);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
