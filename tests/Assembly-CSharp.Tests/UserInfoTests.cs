using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class UserInfoTests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        private static bool Shown(string text)
        {
            return Field().SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == text);
        }

        // The user list's info button on the other character's row asks the server for its view
        // and opens its info: its name, level, job and place; the guild invite, for a player
        // without a guild, only tells so; the friend button asks it to be friends.
        [Fact]
        public void TheOtherCharactersInfoOpensFromTheUserList()
        {
            Isolated.Run(typeof(UserInfoTests), nameof(OtherUser));
        }

        private static void OtherUser()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                PartyTests.Second second = PartyTests.Second.Enter("Hero2");
                Play.Tap("FriendMenu/Button");
                Play.Until(() => null != Field().UserList.Control && 1 == Field().UserList.Control.UserListSet.UserListGroup.ListItem.Count, "Hero2 in the user list");
                Play.Tap("Item(Clone)/BtnOnlineUserInfo");
                Play.Until(() => null != Field().SelectUser && null != Field().SelectUser.Control && "Hero2" == Field().SelectUser.Control.CharName, "Hero2's info");
                var info = Field().SelectUser.Control.Info;
                Assert.Equal("Hero2", info.TextName.Label.text);
                Assert.Equal("1", info.TextLevel.Label.text);
                Assert.Equal("Warrior", info.TextJobName.Label.text);
                Assert.Equal("Field 1", info.TextPlace.Label.text);
                Assert.True(Play.ServerSaid("QA_UserMiniView: Hero1 views Hero2: Lv1, online, 0 worn item(s), guild \"\""));
                Assert.True(info.BtnFriend.gameObject.activeSelf);

                Play.Tap("BtnGuildDisable");
                Play.Until(() => Shown("You have no guild to invite to."), "the guild message");
                Play.Tap("BtnFriend");
                Play.Until(() => Play.ServerSaid("QA_FriendRequest: Hero1 asks Hero2 to be friends"), "the friend request");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
