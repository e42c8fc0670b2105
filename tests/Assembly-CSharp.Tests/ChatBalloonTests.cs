using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ChatBalloonTests
    {
        private static string BalloonText()
        {
            var agent = (NGameObject.NObject.NField.Agent)Logic.Static.Entity.User.Pair;
            if (null == agent.ChatBalloonNew || null == agent.ChatBalloonNew.goRoot)
                return null;
            return agent.ChatBalloonNew.goRoot.GetComponentsInChildren<UnityEngine.TextMesh>().Single().text;
        }

        // A line said to the channel comes back from the server and stands in a balloon over the
        // speaker's head, made from the ChatBalloon sheet's row, for the time its job gives; a line
        // over the length limit is not said and leaves no balloon.
        [Fact]
        public void SaidLineStandsOverTheSpeaker()
        {
            Isolated.Run(typeof(ChatBalloonTests), nameof(SaidLine));
        }

        private static void SaidLine()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("ChatButton");
                Play.Tap("BtnInputBox");
                Play.Type(new string('a', 37));
                Play.Wait(30);
                Assert.Null(BalloonText());

                Play.Tap("BtnInputBox");
                Play.Type("hello");
                Play.Until(() => "hello" == BalloonText(), "the balloon over the speaker");
                var agent = (NGameObject.NObject.NField.Agent)Logic.Static.Entity.User.Pair;
                Assert.True(agent.ChatBalloonNew.goRoot.activeSelf);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
