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

        private static void Search(string name)
        {
            Play.Tap("UserSearchButton");
            Play.Tap("UserSearch/BtnInputBox");
            Play.Type(name);
            Play.Tap("UserSearch/BtnConfirm");
        }

        // The user list's info button on the other character's row asks the server for its view
        // and opens its info: its name, level, job and place; the guild invite, for a player
        // without a guild, only tells so; the friend button asks it to be friends. The user
        // list's search finds no one of a name nobody has, and finds the other character by its
        // name, whose info button opens its info again.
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

                Play.Tap("Info/BtnClose");
                Assert.Null(Field().SelectUser);
                Play.Tap("FriendMenu/Button");
                Play.Until(() => null != Field().UserList && null != Field().UserList.Control, "the user list");
                var popup = Field().UserList.Control.UserListSet.UserListPopup;
                Search("Nobody");
                Play.Until(() => popup.UserSearchFail.gameObject.activeSelf, "the search's failure");
                Play.Tap("UserSearchFail/BtnConfirm");
                Search("Hero2");
                Play.Until(() => popup.UserSearchSuccess.gameObject.activeSelf, "the search's success");
                Assert.Equal("Hero2", popup.UserSearchSuccess.TextName.Label.text);
                Play.Tap("UserSearchSuccess/BtnUserInfo");
                Play.Until(() => null != Field().SelectUser && null != Field().SelectUser.Control && "Hero2" == Field().SelectUser.Control.CharName, "Hero2's info again");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
