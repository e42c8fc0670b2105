using Xunit;

namespace AssemblyCSharp.Tests
{
    // The field's requests and notices that the server stand-in answers or keeps.
    public class FieldRepliesTests
    {
        // The direction buttons tell the server the keys the player holds (User.CN_KeyDown): a
        // touch of the left button presses the key and its end lets it go, and the server keeps
        // which ones are held.
        [Fact]
        public void TheServerKeepsTheDirectionKeysHeld()
        {
            Isolated.Run(typeof(FieldRepliesTests), nameof(HoldKeys));
        }

        private static void HoldKeys()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("LeftButton", 10);
                Play.Until(() => Play.ServerSaid("CN_KeyDown: Hero1 lets go of Left, holds none"), "the left key let go");
                Assert.True(Play.ServerSaid("CN_KeyDown: Hero1 presses Left, holds Left"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A snail touched strikes the player for its collide attack (World.CQ_CollideInHorizontal)
        // and leaves it unbeatable for a while (SN_UnbeatableCollide): the player blinks, and walking
        // on among the snails meanwhile sends no touch; once it ends, the snail still touched
        // strikes again and kills it.
        [Fact]
        public void ASnailTouchedStrikesThePlayer()
        {
            Isolated.Run(typeof(FieldRepliesTests), nameof(TouchSnails));
        }

        private static void TouchSnails()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var user = Logic.Static.Entity.User;
                Play.Tap("RightButton", 2);
                // The walk's pace is the clock's, so the button is held until the first snail's touch.
                Play.Hold("RightButton", () => 100 != user.Property.Actor.Health64);
                Play.Until(() => 50 == user.Property.Actor.Health64, "the first touch's strike");
                Play.Until(() => field.PC.Invincible.Active, "the blink");
                Assert.True(Play.ServerSaid("CQ_CollideInHorizontal: Hero1 touches monster"));
                // A walk on of 20 px, still in the first snail's touch box, until the server has had
                // all that it sent (the key let go at its end comes last): no touch among it.
                float from = field.PC.ActionNew.Walker.Absolute.x;
                Play.Hold("RightButton", () => field.PC.ActionNew.Walker.Absolute.x >= from + 20);
                Play.Until(() => Play.ServerLines.FindLast(line => line.Contains("CN_KeyDown: Hero1")).Contains("lets go of Right"), "the walk's end at the server");
                Assert.Equal(1, Play.ServerLines.FindAll(line => line.Contains("touches monster")).Count);
                Play.Until(() => Play.ServerSaid("it strikes back for 50, Hero1 dies"), "the touch after the unbeatable time");
                Play.Until(() => field.PC.ActionNew.IsDead, "the player's death");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
