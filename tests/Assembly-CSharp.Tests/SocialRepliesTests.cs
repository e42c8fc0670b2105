/*
 * Checks that the game's notices about other players reach the social screens: a friend moving
 * worlds, leaving and returning, a guild member going offline and online, and a party member
 * following its leader. A PartyTests.Second client plays Hero2, sending packets built with Writer
 * and reading those it receives, while Hero1 is driven through the user interface with Play. Each
 * change is awaited first as the server's log line and then on screen. Bodies run under
 * Isolated.Run and always end in Play.Stop.
 */
using System.Linq;
using Swift.Infra.Network.Packet;
using Xunit;
using Code = Logic.NProtocol.NCode;

namespace AssemblyCSharp.Tests
{
    public class SocialRepliesTests
    {
        // Hero1's friend Hero2 moves to world 2: Hero1's friends tab shows it there; Hero2 goes back
        // to the lobby: the row shows it offline; Hero2 enters the field again: online.
        [Fact]
        public void AFriendWhoMovesOrLeavesIsShownSo()
        {
            Isolated.Run(typeof(SocialRepliesTests), nameof(FriendMovesAndLeaves));
        }

        /// <summary>
        /// Returns null while the user list isn't open, and otherwise the first row shown for
        /// Hero2, skipping items of other types.
        /// </summary>
        private static NGameObject.NControl.NUserList.UserListItemSet Row()
        {
            var control = NGameObject.NObject.Static.Instance.Field.UserList.Control;
            return null == control ? null : control.UserListSet.UserListGroup.ListItem.Select(row => row.Item as NGameObject.NControl.NUserList.UserListItemSet).FirstOrDefault(row => null != row && "Hero2" == row.SelectUserData.CharName);
        }

        private static void FriendMovesAndLeaves()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var second = PartyTests.Second.Enter("Hero2");
                Play.Tap("FriendMenu/Button");
                Play.Until(() => null != Row(), "Hero2 in the user list");
                Play.Tap("Item(Clone)/BtnSelect");
                Play.Tap("InfoSet/BtnFriendInvite");
                Play.Tap("FriendInvite/BtnConfirm");
                // The friend request carries the asker's number first, which the accept below
                // echoes back.
                Reader request = second.Expect(Code.Game.User.SN_FriendRequest);
                ulong askerNo;
                request.Read(out askerNo);
                Writer accept = new Writer(Code.Game.User.QA_FriendAccept);
                accept.Write(askerNo);
                second.Send(accept);
                Play.Until(() => Logic.Static.Entity.User.Friend.Tree.Values.Any(friend => null != friend.FriendData && friend.FriendData.Online), "Hero2 a friend, online");
                Play.Tap("UserListSet/Tab/Friend");
                // An active whisper button is what the tests take as a friend shown online.
                Play.Until(() => null != Row() && Row().BtnWhisper.gameObject.activeSelf, "Hero2 online in the friends tab");
                // The friends tab's position text is saved, so the move below can be detected as a
                // change without knowing the new text.
                var tab = Row().TabList[(int)NGameObject.NControl.NUserList.UserListSet.ETab.Friend] as NGameObject.NControl.NUserList.NUserListItemSet.TabFriend;
                string field01 = tab.TextPosition.Label.text;

                Writer sync = new Writer(Code.Game.World.CN_Sync);
                // Hero2 syncs to world 2, which the server line below reports as world 2 of
                // channel 1.
                sync.Write((ushort)2);
                second.Send(sync);
                Play.Until(() => Play.ServerSaid("SN_FriendChangeWorld: Hero2 is in world 2 of channel 1, told 1 friend(s)"), "the move told");
                Play.Until(() => field01 != tab.TextPosition.Label.text, "Hero2 shown in world 2");
                // Hero2 is Hero1's only friend, so the first friend with data is Hero2.
                Assert.Equal(2, Logic.Static.Entity.User.Friend.Tree.Values.First(friend => null != friend.FriendData).FriendData.WorldIndex);

                second.Send(new Writer(Code.Game.Join.QA_ReturnLobby));
                Play.Until(() => Play.ServerSaid("SN_FriendOffline: Hero2 leaves the game, told 1 friend(s)"), "the leave told");
                // Offline means the whisper button is hidden and the offline info is shown.
                Play.Until(() => !Row().BtnWhisper.gameObject.activeSelf && Row().OfflineUserInfoObject.activeSelf, "Hero2 offline in the friends tab");

                Writer select = new Writer(Code.Game.Join.QA_SelectCharacter);
                // Hero2 selects its own character again, using the number from Hero1's row, cast
                // to long for the packet.
                select.Write((long)Row().SelectUserData.CharNo);
                second.Send(select);
                Play.Until(() => Play.ServerSaid("SN_FriendOnline: Hero2 enters the game, told 1 friend(s)"), "the return told");
                Play.Until(() => Row().BtnWhisper.gameObject.activeSelf, "Hero2 online again");
            }
            finally
            {
                Play.Stop();
            }
        }

        // Hero2, taken into Hero1's guild, goes back to the lobby: Hero1's member list shows it
        // offline; Hero2 enters the field again: online.
        [Fact]
        public void AGuildMemberWhoLeavesIsShownOffline()
        {
            Isolated.Run(typeof(SocialRepliesTests), nameof(GuildMemberLeaves));
        }

        private static void GuildMemberLeaves()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("GuildMenu/Button");
                Play.Until(() => null != field.GuildMenu && null != field.GuildMenu.Control && field.GuildMenu.Control.SearchGroup.gameObject.activeSelf, "the guild window's search");
                Play.Tap("SearchGroup/CreateButton");
                Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the create popup");
                Play.Type("Dragons");
                Play.Tap("guildsearchpopup(Clone)/CreateGroup/CreateButton");
                Play.Until(() => null != Logic.Static.Entity.User.Property.Guilder.Guild, "the guild created");
                var second = PartyTests.Second.Enter("Hero2");
                var request = new Writer(Code.Game.Guild.QA_RequestJoin);
                request.Write(1UL);
                second.Send(request);
                var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                Play.Until(() => 1 == guild.JoinTree.Count, "the request listed");
                Play.Tap("InfoGroup/Tab/Join");
                // The accept button is looked up in the scene first, so the tap does not fire
                // before the request's row exists.
                Play.Until(() => null != UnityEngine.GameObject.Find("Item(Clone)/AcceptButton"), "the request's row");
                Play.Tap("Item(Clone)/AcceptButton");
                Play.Until(() => 2 == guild.GuilderTree.Count, "Hero2 taken in");
                Play.Tap("InfoGroup/Tab/Overall");
                var list = field.GuildMenu.Control.InfoGroup.GuilderList;
                // Re-queries the list on every call, so a rebuilt row is still found.
                System.Func<NGameObject.NControl.NGuildMenu.GuilderListItem> hero2 = () => list.ListItem.Select(row => row.Item as NGameObject.NControl.NGuildMenu.GuilderListItem).FirstOrDefault(row => "Hero2" == row.NameText.Label.text);
                Play.Until(() => null != hero2() && hero2().OnlineObject.activeSelf, "Hero2 listed online");

                second.Send(new Writer(Code.Game.Join.QA_ReturnLobby));
                Play.Until(() => Play.ServerSaid("SN_Offline: Hero2 of Dragons leaves the game, told 1 member(s)"), "the leave told");
                Play.Until(() => null != hero2() && !hero2().OnlineObject.activeSelf, "Hero2 listed offline");

                Writer select = new Writer(Code.Game.Join.QA_SelectCharacter);
                // The guild has two members, so the key that isn't Hero1's is Hero2's number.
                select.Write((long)guild.GuilderTree.Keys.First(no => no != Logic.Static.Entity.User.Property.Player.CharNo));
                second.Send(select);
                Play.Until(() => Play.ServerSaid("SN_Online: Hero2 of Dragons enters the game, told 1 member(s)"), "the return told");
                Play.Until(() => null != hero2() && hero2().OnlineObject.activeSelf, "Hero2 listed online again");
            }
            finally
            {
                Play.Stop();
            }
        }

        // Hero1 joins Hero2's recruiting party and walks off; the party tab's leader follow lists the
        // leader, no friend of Hero1's, whose follow takes Hero1 back to where Hero2 stands.
        [Fact]
        public void APartyMemberFollowsItsLeader()
        {
            Isolated.Run(typeof(SocialRepliesTests), nameof(LeaderFollow));
        }

        private static void LeaderFollow()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var second = PartyTests.Second.Enter("Hero2");
                Writer create = new Writer(Code.Game.Party.QA_Create);
                create.Write(false);
                create.Write(false);
                second.Send(create);
                Writer recruit = new Writer(Code.Game.Party.QA_AutomaticRecruit);
                recruit.Write(true);
                second.Send(recruit);
                // Hero2 waits for the answer to its recruit switch, so the party is open before
                // Hero1 asks to join.
                second.Expect(Code.Game.Party.QA_AutomaticRecruit);
                Play.Tap("PartyPanel/ToggleButton");
                Play.Tap("PartyPanel/Single/JoinButton");
                Play.Until(() => null != field.PartyPopup && null != field.PartyPopup.Control, "the party popup");
                Play.Tap("partypopup(Clone)/AutoJoinButton");
                Play.Until(() => null != UnityEngine.GameObject.Find("QuickChat/BtnAccept"), "the quick chat's question");
                Play.Tap("QuickChat/BtnAccept");
                var player = Logic.Static.Entity.User.Property.Player;
                Play.Until(() => null != player.Party && null != player.Party.Leader, "Hero1 in Hero2's party");
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Wait(10);

                // The walk's pace is the clock's, so the button is held until Hero1 is well off (the
                // stand drops the fraction of a pixel it stood at).
                float start = field.PC.transform.position.x;
                Play.Hold("RightButton", () => field.PC.transform.position.x > start + 20);
                // With a start of 100.4, the hold runs past 120.4, and this check asks only for
                // more than 110.4.
                Assert.True(field.PC.transform.position.x > start + 10);
                Play.Tap("FriendMenu/Button");
                Play.Until(() => null != field.UserList.Control, "the user list");
                Play.Tap("UserListSet/Tab/Party");
                Play.Tap("PartySet/BtnLeaderFollow");
                var popup = field.UserList.Control.UserListSet.UserListPopup.FriendFollow;
                // The popup lists exactly one entry, the party's leader, even though Hero2 is not
                // Hero1's friend.
                Play.Until(() => popup.gameObject.activeSelf && 1 == popup.FriendList.Count, "the follow popup listing Hero2");
                var row = popup.FriendList.ListItem[0].Item as NGameObject.NControl.NUserList.NPopup.NFriendFollow.FriendListItem;
                Assert.Equal("Hero2", row.TextName.Label.text);
                UnityEngine.Input.Tap(row.BtnFollow.gameObject);
                Play.Wait(2);
                Play.Tap("FriendFollowConfirm/BtnConfirm");
                Play.Until(() => Play.ServerSaid("QA_FriendFollow: Hero1 follows Hero2"), "the follow");
                // Hero2 has not moved, so arriving back within one unit of the starting x is the
                // test's sign that Hero1 stands beside Hero2.
                Play.Until(() => System.Math.Abs(field.PC.transform.position.x - start) < 1, "Hero1 beside Hero2");
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
