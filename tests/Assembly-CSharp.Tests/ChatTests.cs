using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ChatTests
    {
        private static NGameObject.NControl.Chat Control()
        {
            return NGameObject.NObject.Static.Instance.Field.Chat.Control;
        }

        private static string[] MyRows()
        {
            return Control().ChatList.ListItem.Select(row => row.Item as NGameObject.NControl.NChat.ChatListItem)
                .Where(item => item.UIType == NGameObject.NControl.NChat.ChatListItem.EType.MyMessage)
                .Select(item => item.MyMessage.TextMessage.Label.text).ToArray();
        }

        // In the field the chat panel opens the chat window; what is typed into its input box goes
        // to the channel, and the server's answer lists it as the player's own message and shows
        // it on the main interface's chat panel. A message over the length limit is kept back
        // with the game's notice.
        [Fact]
        public void ChannelChatIsSentAndComesBack()
        {
            Isolated.Run(typeof(ChatTests), nameof(ChannelChat));
        }

        private static void ChannelChat()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                Play.Tap("ChatButton");
                Play.Tap("BtnInputBox");
                Play.Type("hello all");
                Play.Until(() => MyRows().Contains("hello all"), "the player's own message listed");
                Assert.True(Play.ServerSaid("QA_ChatAll: Hero1 says \"hello all\", heard by 1"));
                var panel = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.ChattingPanel;
                Assert.Equal("Hero1 : hello all", panel.ThreeLine.TextList.Last().Label.text);

                Play.Tap("BtnInputBox");
                Play.Type(new string('a', Control().MaxMessageLength + 1));
                Play.Wait(30);
                Assert.Single(MyRows());
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_ChatAll")));
                Assert.True(Control().MaxMessageLengthFlag);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
