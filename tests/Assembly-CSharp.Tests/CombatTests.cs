using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class CombatTests
    {
        private static int Shells()
        {
            return Logic.Static.Entity.User.Bag.ItemTree.Values.Where(item => "SnailShell" == item.Base.Flyweight.Code)
                .Sum(item => Logic.NFeature.Item.GetStackCount(item));
        }

        private static void Hold(string name, int frames)
        {
            UnityEngine.Input.Tap(UnityEngine.GameObject.Find(name), frames);
            Play.Wait(frames + 2);
        }

        // The snails of Field01 stand to the player's right: an attack facing away hits nothing;
        // facing them, two basic attacks kill the nearest, which gives its experience and drops its
        // shell, and walking onto it puts the shell into the bag; the snail stands again later.
        [Fact]
        public void AttackKillsAMonsterAndItsDropIsPickedUp()
        {
            Isolated.Run(typeof(CombatTests), nameof(AttackAndPickUp));
        }

        private static void AttackAndPickUp()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Until(() => Play.ServerSaid("Hero1 meets 2 monsters and drops"), "the field's snails");
                Hold("AttackButton", 1);
                Play.Until(() => Play.ServerSaid("uses skill 22201 at 0: hits nothing"), "the swing facing away");

                int shells = Shells();
                Hold("RightButton", 2);
                Play.Wait(10);
                Hold("AttackButton", 1);
                Play.Until(() => Play.ServerSaid("health 8/20"), "the first hit");
                Play.Wait(30);
                Hold("AttackButton", 1);
                Play.Until(() => Play.ServerSaid("health 0/20, dies and drops SnailShell"), "the snail's death");
                Play.Until(() => 60 == Logic.Static.Entity.User.Property.Player.Experience, "the snail's experience");
                Assert.Equal(shells, Shells());

                // The walk's pace is the clock's, so the button is held until the shell is in reach.
                Play.Hold("RightButton", () => NGameObject.NObject.Static.Instance.Field.PC.transform.position.x >= 80);
                Play.Until(() => shells + 1 == Shells(), "the shell in the bag");
                Assert.True(Play.ServerSaid("Hero1 picks up 23120"));
                Play.Until(() => Play.ServerSaid("1 monsters stand again"), "the snail standing again", 20000);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
