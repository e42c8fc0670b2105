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
    }
}
