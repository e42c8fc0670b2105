using System.Linq;
using Swift.Infra.Network.Packet;
using Xunit;
using Code = Logic.NProtocol.NCode;

namespace AssemblyCSharp.Tests
{
    public class ChatPartyRepliesTests
    {
        private static NGameObject.NControl.Chat Control()
        {
            return NGameObject.NObject.Static.Instance.Field.Chat.Control;
        }

        // The chat window's rows of one chat type: each its sender and text.
        private static string[] Rows(NGameObject.NControl.NChat.Type type)
        {
            return Control().ChatDataTree.DataDictionary.Values.Where(data => type == data.Type).Select(data => data.Name + ": " + data.Msg).ToArray();
        }

        // The chat window's party tab: in no party its input box takes nothing and nothing goes
        // out; once in Hero2's party (its invitation accepted from the quick chat) what is typed
        // comes back as the player's party line and reaches Hero2, and Hero2's line is listed.
        [Fact]
        public void PartyChatReachesTheParty()
        {
            Isolated.Run(typeof(ChatPartyRepliesTests), nameof(PartyChat));
        }

        private static void PartyChat()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                PartyTests.Second second = PartyTests.Second.Enter("Hero2");
                Play.Tap("ChatButton");
                Play.Tap("Tab/Party");
                Play.Tap("BtnInputBox");
                Assert.False(UnityEngine.TouchScreenKeyboard.Type("nobody hears"));
                Play.Key(UnityEngine.KeyCode.Escape);

                Writer invite = new Writer(Code.Game.Party.CQ_Invite);
                invite.Write(Logic.Static.Entity.User.Property.Player.CharNo);
                invite.Write("Hero1");
                second.Send(invite);
                Play.Until(() => null != UnityEngine.GameObject.Find("QuickChat/BtnAccept"), "the invitation");
                Play.Tap("QuickChat/BtnAccept");
                Play.Until(() => null != Logic.Static.Entity.User.Property.Player.Party, "the party joined");

                Play.Tap("ChatButton");
                Play.Tap("Tab/Party");
                Play.Tap("BtnInputBox");
                Play.Type("hi party");
                Play.Until(() => Rows(NGameObject.NControl.NChat.Type.Party).Contains("Hero1: hi party"), "the player's party line");
                ulong charNo;
                uint handle;
                string text;
                Reader heard = second.Expect(Code.Game.User.SN_ChatParty);
                heard.Read(out byte result);
                heard.Read(out charNo);
                heard.Read(out handle);
                heard.Read(out text);
                Assert.Equal("hi party", text);
                Assert.Equal(Logic.Static.Entity.User.Property.Player.CharNo, charNo);

                Writer said = new Writer(Code.Game.User.QA_ChatParty);
                said.Write("hello Hero1");
                second.Send(said);
                Play.Until(() => Rows(NGameObject.NControl.NChat.Type.Party).Contains("Hero2: hello Hero1"), "Hero2's party line");
                Assert.True(Play.ServerSaid("QA_ChatParty: Hero1 says \"hi party\" to its party, heard by 2"));
                Assert.False(Play.ServerSaid("nobody hears"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
