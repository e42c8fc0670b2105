using Xunit;

namespace AssemblyCSharp.Tests
{
    public class UserSearchTests
    {
        // The chat's find-user popup sends the typed name: a name nobody has opens the fail popup;
        // a second player's opens the success popup with its name and level, and the party and
        // friend invitations it takes from one in no party who is not yet its friend.
        [Fact]
        public void TheChatFindsAPlayerByNameAndNobodyIsNotFound()
        {
            Isolated.Run(typeof(UserSearchTests), nameof(Search));
        }

        private static void Search()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                PartyTests.Second.Enter("Hero2");
                var chat = NGameObject.NObject.Static.Instance.Field.Chat.Control;
                Play.Tap("ChatButton");
                Play.Tap("BtnFindUser");
                Play.Tap("UserSearch/BtnInputBox");
                Play.Type("Nobody");
                Play.Tap("UserSearch/BtnConfirm");
                Play.Until(() => chat.UserSearchFail.gameObject.activeSelf, "the fail popup");
                Assert.False(chat.UserSearch.gameObject.activeSelf);
                Assert.True(Play.ServerSaid("QA_NickNameSearch: refused, nobody is named Nobody"));
                Play.Tap("UserSearchFail/BtnConfirm");

                Play.Tap("BtnFindUser");
                Play.Tap("UserSearch/BtnInputBox");
                Play.Type("Hero2");
                Play.Tap("UserSearch/BtnConfirm");
                var success = chat.UserSearchSuccess;
                Play.Until(() => success.gameObject.activeSelf, "the success popup");
                Assert.Equal("Hero2", success.TextName.Label.text);
                Assert.Equal("1", success.TextLevel.Label.text);
                Assert.True(success.BtnInvitePartyEnable.gameObject.activeSelf);
                Assert.True(success.BtnInviteFriendEnable.gameObject.activeSelf);
                Assert.False(success.BtnInviteGuildEnable.gameObject.activeSelf);
                Assert.True(Play.ServerSaid("QA_NickNameSearch: Hero1 finds Hero2 (level 1, playing), party invitation, friend request"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
