using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ReviveTests
    {
        private static void Tap(string name, int frames)
        {
            UnityEngine.Input.Tap(UnityEngine.GameObject.Find(name), frames);
            Play.Wait(frames + 2);
        }

        // A snail hit and left alive strikes the player back: after the first snail's strike the
        // second one's touch kills the player walking into it, whose walk stops there: it lies in
        // its tomb until the revive popup's revive button brings it back with full health there.
        [Fact]
        public void ThePlayerKilledByASnailRevives()
        {
            Isolated.Run(typeof(ReviveTests), nameof(DieAndRevive));
        }

        private static void DieAndRevive()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var user = Logic.Static.Entity.User;
                Tap("RightButton", 2);
                Tap("AttackButton", 1);
                Play.Until(() => 50 == user.Property.Actor.Health64, "the first strike");
                Play.Wait(30);
                Tap("AttackButton", 1);
                Play.Until(() => Play.ServerSaid("dies and drops"), "the first snail's death");
                // Walked into the second snail, the player is slain by its touch with the right
                // button still held: the death stops the walk, where the player then revives. The
                // walk goes by the clock (under a second to the snail), so the button is held by
                // the clock, each touch three seconds: still held well after the death.
                Play.Hold("RightButton", () => field.PC.ActionNew.IsDead, 3000);
                Play.Until(() => field.PC.ActionNew.IsDead && null != field.RevivePopup && null != field.RevivePopup.Control, "the tomb and the revive popup");
                Assert.Equal(0, user.Property.Actor.Health64);
                Play.Wait(60);

                UnityEngine.Input.Tap(field.RevivePopup.Control.ReviveButton.gameObject);
                Play.Until(() => !field.PC.ActionNew.IsDead && 100 == user.Property.Actor.Health64, "the revived player");
                Assert.True(Play.ServerSaid("CQ_ReviveReturn: Hero1 revives"));
                Assert.InRange(field.PC.transform.position.x, 50, 250);
                Assert.Null(field.RevivePopup);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
