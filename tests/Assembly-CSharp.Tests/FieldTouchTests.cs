/*
 * Checks that tapping another character's body in the field opens its info window and makes the
 * server log a mini view request. Tapping the player's own body opens nothing and sends no such
 * request, even after a wait. The field is read afresh from the static instance at each use.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class FieldTouchTests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        // Another character's body, tapped in the field, asks the server for its view and opens
        // its info; the player's own body asks for none.
        [Fact]
        public void TheOtherCharactersBodyOpensItsInfo()
        {
            Isolated.Run(typeof(FieldTouchTests), nameof(OtherBody));
        }

        private static void OtherBody()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                PartyTests.Second.Enter("Hero2");
                // Hero2's body must exist in the scene before it can be tapped by name.
                Play.Until(() => null != UnityEngine.GameObject.Find("Hero2"), "Hero2's body");
                Play.Tap("Hero2");
                Play.Until(() => null != Field().SelectUser && null != Field().SelectUser.Control && "Hero2" == Field().SelectUser.Control.CharName, "Hero2's info");
                Assert.True(Play.ServerSaid("QA_UserMiniView: Hero1 views Hero2"));
                Play.Tap("Info/BtnClose");
                // The check follows the close tap with no wait, so the close must take effect at
                // once.
                Assert.Null(Field().SelectUser);

                Play.Tap("Hero1");
                // A fixed wait gives any wrong popup time to appear before the checks that none
                // did.
                Play.Wait(30);
                Assert.Null(Field().SelectUser);
                Assert.False(Play.ServerSaid("QA_UserMiniView: Hero1 views Hero1"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
