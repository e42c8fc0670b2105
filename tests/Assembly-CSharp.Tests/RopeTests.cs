using Xunit;

namespace AssemblyCSharp.Tests
{
    public class RopeTests
    {
        // Up held where no rope hangs takes none; at Field02's rope, after a jump's landing, it
        // takes the rope, climbs it and holds still once up is let go, and the server is told each step;
        // down at the rope's foot takes none, down on the ledge at its top takes it again.
        [Fact]
        public void ThePlayerTakesTheRopeAndClimbsIt()
        {
            Isolated.Run(typeof(RopeTests), nameof(ClimbTheRope));
        }

        // A climb at 200 a second, updated in frames of uneven length, ends once it has gone
        // MaxDistance (600), three seconds on, and not before.
        [Fact]
        public void AClimbEndsOnceItHasGoneItsMaxDistance()
        {
            var action = NGameObject.NObject.NField.NAgent.Action.Create(null);
            action.LastUpdateTick = 1000;
            NGameProcess.NField.NFunction.NAction.NBase.Vertical.Set(action, 1000, 0, true, 200);
            ulong tick = 1000;
            bool finish = false;
            for (int frame = 0; false == finish && tick < 5000; frame++)
            {
                tick += (ulong)(frame % 2 == 0 ? 33 : 34);
                var after = NGameProcess.NField.NFunction.NAction.NBase.Static.Vertical.Update(tick, action, false);
                action.LastUpdateTick = tick;
                finish = after.finish;
            }
            Assert.True(finish);
            Assert.InRange(tick, 4000ul, 4034ul);
        }

        private static void ClimbTheRope()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                // The walk's pace is the clock's, so the button is held until the portal is reached, in
                // touches long enough to pass both snails within the unbeatable time after the first one's
                // strike, and short enough to stop in the portal (x 440 to 560).
                Play.Hold("RightButton", () => NGameObject.NObject.Static.Instance.Field.PC.ActionNew.Walker.Relative.x >= 460f, 200);
                Play.Wait(10);
                Play.Tap("UpButton");
                Play.Until(() => Play.ServerSaid("CN_Sync: Hero1 in world 2"), "the warp into the second world");
                Play.Wait(30);
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Hold("RightButton", () => field.PC.ActionNew.Walker.Relative.x >= 250f);
                Play.Tap("JumpButton");
                Play.Until(() => Play.ServerSaid("CN_Land: Hero1 lands on terrain 1"), "the jump's landing");
                Play.Tap("UpButton", 10);
                Assert.False(Play.ServerSaid("CN_Rope"));

                // Short holds, so the walk stops at the rope's foot (its trigger spans x 376 to 424).
                Play.Hold("RightButton", () => field.PC.ActionNew.Walker.Relative.x >= 390f, 20);
                Play.Wait(10);
                Play.Tap("DownButton", 10);
                Assert.False(Play.ServerSaid("CN_Rope"));
                // The climb goes by the clock's ticks, not by frames: short holds on the clock until the
                // player is up the rope, so no hold takes it to the rope's top and off it.
                Play.Hold("UpButton", () => field.PC.ActionNew.Walker.Terrain.IsVertical && field.PC.ActionNew.Walker.Absolute.y > 100f);
                Play.Until(() => Play.ServerSaid("CN_VerticalStand: Hero1 holds still at height"), "the climb's end");
                Assert.True(Play.ServerSaid("CN_Rope: Hero1 takes the rope of terrain 2 at height 64"));
                Assert.True(Play.ServerSaid("CN_VerticalMove: Hero1 climbs up at height 64"));
                Assert.True(field.PC.ActionNew.Walker.Terrain.IsVertical);
                Assert.True(field.PC.ActionNew.Walker.Absolute.y > 64f);

                // Up to the rope's top, onto the ledge; down there steps back onto the rope.
                Play.Hold("UpButton", () => !field.PC.ActionNew.Walker.Terrain.IsVertical);
                Play.Until(() => Play.ServerSaid("CN_Land: Hero1 lands on terrain 3"), "the ledge at the rope's top");
                Play.Tap("DownButton", 10);
                Play.Until(() => Play.ServerSaid("CN_Rope: Hero1 takes the rope of terrain 2 at height 272"), "the rope taken downwards");
                Assert.True(field.PC.ActionNew.Walker.Terrain.IsVertical);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
