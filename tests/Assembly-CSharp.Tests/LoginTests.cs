using Xunit;

namespace AssemblyCSharp.Tests
{
    public class LoginTests
    {
        // On the title's server join the player taps the login button: the guest that Toy signed in
        // logs in to the login server, whose groups are listed; a tap on the recommended group lists
        // its channels, a tap on a channel opens the join popup, and its join button moves to the
        // game server, whose lobby join starts the lobby scene with the account's slots.
        [Fact]
        public void TheGuestLogsInChoosesAChannelAndMovesToTheLobby()
        {
            Isolated.Run(typeof(LoginTests), nameof(LoginToTheLobby));
        }

        private static void LoginToTheLobby()
        {
            Play.Start(true);
            try
            {
                Play.Until(() => StartTests.TitleState() is NGameProcess.NTitle.NState.ServerJoin, "the title's server join");
                NGameObject.NControl.ServerJoin2 serverJoin = NGameObject.NObject.Static.Instance.Title.ServerJoin.Control;

                Play.Tap("LoginButton");
                Play.Until(() => serverJoin.GroupList.gameObject.activeInHierarchy, "the group list");
                Play.Tap("BigSizeItem/FrameButton");
                Play.Tap("ChannelList/List/ScrollView/Item(Clone)/Button");
                Play.Tap("JoinPopup/JoinButton");

                Play.Until(() => null != NGameObject.NObject.Static.Instance.Lobby, "the lobby");
                Assert.Null(NGameObject.NObject.Static.Instance.Title);
                Assert.Equal(Logic.NConfig.Static.NLogic.Lobby.DefaultCharacterSlotCount, Logic.Static.Entity.Account.CharacterSlotCount);
                Assert.True(Play.ServerSaid("CN_IdLogin: " + NGameObject.NToy.Static.Instance.Facade.NpaCode + " logged in"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // With no server, the login tries the connection again and then tells the title, which shows
        // the game's message for it and stays on its login.
        [Fact]
        public void WithNoServerTheTitleShowsItsMessage()
        {
            Isolated.Run(typeof(LoginTests), nameof(LoginWithNoServer));
        }

        private static void LoginWithNoServer()
        {
            Play.Start(false);
            Play.Until(() => StartTests.TitleState() is NGameProcess.NTitle.NState.ServerJoin, "the title's server join");
            NGameObject.NControl.SystemMsg systemMsg = NGameObject.NObject.Static.Instance.Title.SystemMsg.Control;
            string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("0x99999999");

            Play.Tap("LoginButton");

            Play.Until(() => systemMsg.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == message, "the title's message");
            Assert.Equal("Init", Logic.Static.Entity.State.GetName());
            Assert.True(NGameObject.NObject.Static.Instance.Title.TitleControl.Control.LoginButton.gameObject.activeInHierarchy);
        }
    }
}
