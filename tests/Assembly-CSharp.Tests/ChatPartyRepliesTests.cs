/*
 * Plays four social scenarios between the client's Hero1 and a second connection, Hero2. Hero2 is
 * driven by PartyTests.Second, which writes raw request packets and reads the notices the server
 * sends it. Each scenario runs isolated, between Play.Start and a finally that calls Play.Stop.
 * The client side is checked through the chat window's data tree, the system message rows, the
 * user entity's party and guild state and the road map's navigation list. The server side is
 * checked through the lines it logs, read with Play.ServerSaid and Play.ServerLines. The helpers
 * read those views so that the scenarios can poll them with Play.Until.
 */
using System.Linq;
using Swift.Infra.Network.Packet;
using Xunit;
using Code = Logic.NProtocol.NCode;

namespace AssemblyCSharp.Tests
{
    public class ChatPartyRepliesTests
    {
        /// <summary>
        /// Field.Chat.Control is looked up again on every call, so callers see the chat window as
        /// it is at that moment.
        /// </summary>
        private static NGameObject.NControl.Chat Control()
        {
            return NGameObject.NObject.Static.Instance.Field.Chat.Control;
        }

        // The chat window's rows of one chat type: each its sender and text.
        private static string[] Rows(NGameObject.NControl.NChat.Type type)
        {
            // Each row is formatted as name, colon, space, message, for example "Hero1: hi party",
            // which is the form the scenarios look for with Contains.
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
                // The false return here is what the test takes as the text not being accepted
                // outside a party; the absent server line at the end confirms that nothing was
                // sent.
                Assert.False(UnityEngine.TouchScreenKeyboard.Type("nobody hears"));
                Play.Key(UnityEngine.KeyCode.Escape);

                // Hero2 invites Hero1 with a CQ_Invite packet holding Hero1's character number and
                // then its name, in that order.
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
                // The fields are read in the order the SN_ChatParty notice carries them, result
                // byte first; the result and handle are read only to move the reader on to the
                // text.
                Reader heard = second.Expect(Code.Game.User.SN_ChatParty);
                heard.Read(out byte result);
                heard.Read(out charNo);
                heard.Read(out handle);
                heard.Read(out text);
                Assert.Equal("hi party", text);
                Assert.Equal(Logic.Static.Entity.User.Property.Player.CharNo, charNo);

                // Hero2 speaks to the party with a QA_ChatParty packet that holds only the text.
                Writer said = new Writer(Code.Game.User.QA_ChatParty);
                said.Write("hello Hero1");
                second.Send(said);
                Play.Until(() => Rows(NGameObject.NControl.NChat.Type.Party).Contains("Hero2: hello Hero1"), "Hero2's party line");
                // "heard by 2" means both party members received Hero1's line.
                Assert.True(Play.ServerSaid("QA_ChatParty: Hero1 says \"hi party\" to its party, heard by 2"));
                Assert.False(Play.ServerSaid("nobody hears"));
            }
            finally
            {
                Play.Stop();
            }
        }

        /// <summary>
        /// True when any system message row shows exactly the given text, so an older message still
        /// on screen also counts.
        /// </summary>
        private static bool Shown(string text)
        {
            return NGameObject.NObject.Static.Instance.Field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == text);
        }

        // Hero1 makes a guild and finds Hero2 with the chat's user search, whose guild invitation
        // goes to Hero2 (the guild's number and name); Hero2 refuses and Hero1 is told, then
        // accepts the next one and is a member. Found again, Hero2 takes no invitation and the
        // disabled button tells so.
        [Fact]
        public void TheLeaderInvitesIntoItsGuild()
        {
            Isolated.Run(typeof(ChatPartyRepliesTests), nameof(GuildInvite));
        }

        /// <summary>
        /// Reads Hero2's SN_Invite notice field by field in the order it is sent; the limit and the
        /// inviter's number are read only to reach the inviter's name. It returns the guild number,
        /// which Hero2's refusal and acceptance must both name.
        /// </summary>
        private static ulong Invited(PartyTests.Second second)
        {
            Reader invite = second.Expect(Code.Game.Guild.SN_Invite);
            ulong guildNo, inviterNo;
            string guildName, inviter;
            int max;
            invite.Read(out guildNo);
            invite.Read(out guildName);
            invite.Read(out max);
            invite.Read(out inviterNo);
            invite.Read(out inviter);
            Assert.Equal("Dragons", guildName);
            Assert.Equal("Hero1", inviter);
            return guildNo;
        }

        /// <summary>
        /// Types Hero2 into the chat's user search and waits for the success panel to become
        /// active; the chat window must already be open.
        /// </summary>
        private static void FindHero2()
        {
            Play.Tap("BtnFindUser");
            Play.Tap("UserSearch/BtnInputBox");
            Play.Type("Hero2");
            Play.Tap("UserSearch/BtnConfirm");
            Play.Until(() => Control().UserSearchSuccess.gameObject.activeSelf, "Hero2 found");
        }

        private static void GuildInvite()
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
                // Escape closes the guild window before the chat is opened.
                Play.Key(UnityEngine.KeyCode.Escape);

                PartyTests.Second second = PartyTests.Second.Enter("Hero2");
                Play.Tap("ChatButton");
                FindHero2();
                Play.Tap("UserSearchSuccess/BtnInviteGuildEnable");
                Play.Until(() => Shown("You invited Hero2 to the guild."), "the invitation sent");
                Writer refuse = new Writer(Code.Game.Guild.CN_InviteRefuse);
                refuse.Write(Invited(second));
                second.Send(refuse);
                Play.Until(() => Shown("Hero2 refused the guild invitation."), "the refusal shown");

                Play.Tap("UserSearchSuccess/BtnInviteGuildEnable");
                Writer accept = new Writer(Code.Game.Guild.QA_AcceptInvite);
                accept.Write(Invited(second));
                accept.Write(10);
                second.Send(accept);
                // Waiting for Hero2's join notice first makes sure the server has handled the
                // accept before the client's member tree is polled.
                second.Expect(Code.Game.Guild.SN_Join);
                // The guild object is taken once and then polled; Hero1 plus Hero2 give the count
                // of 2.
                var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                Play.Until(() => 2 == guild.GuilderTree.Count, "Hero2 a member");
                Assert.True(Play.ServerSaid("QA_AcceptInvite: Hero2 accepts, joins Dragons, 2 member(s)"));

                Play.Tap("UserSearchSuccess/BtnClose");
                FindHero2();
                // Now that Hero2 is a member, the search shows the disabled invite button instead
                // of the enabled one, and tapping it only shows a message.
                Assert.False(Control().UserSearchSuccess.BtnInviteGuildEnable.gameObject.activeSelf);
                Play.Tap("UserSearchSuccess/BtnInviteGuildDisable");
                Play.Until(() => Shown("That character cannot be invited to your guild."), "the disabled invitation's message");
                // Two invite requests reached the server, the refused one and the accepted one;
                // the disabled button sent none.
                Assert.Equal(2, Play.ServerLines.Count(line => line.Contains("QA_RequestInvite: Hero1 invites")));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The chat window's guild tab: in no guild its input box takes nothing and nothing goes
        // out; Hero2's guild invitation pops up in the quick chat, whose accept makes the player a
        // member, and then what is typed comes back as the player's guild line and reaches Hero2,
        // and Hero2's line is listed.
        [Fact]
        public void GuildChatReachesTheGuild()
        {
            Isolated.Run(typeof(ChatPartyRepliesTests), nameof(GuildChat));
        }

        private static void GuildChat()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                PartyTests.Second second = PartyTests.Second.Enter("Hero2");
                Play.Tap("ChatButton");
                Play.Tap("Tab/Guild");
                Play.Tap("BtnInputBox");
                Assert.False(UnityEngine.TouchScreenKeyboard.Type("nobody hears"));
                Play.Key(UnityEngine.KeyCode.Escape);

                // Here Hero2 founds the guild and invites Hero1 by character number, the reverse
                // of the leader scenario.
                Writer create = new Writer(Code.Game.Guild.QA_Create);
                create.Write("Dragons");
                second.Send(create);
                second.Expect(Code.Game.Guild.SN_Join);
                Writer invite = new Writer(Code.Game.Guild.QA_RequestInvite);
                invite.Write(Logic.Static.Entity.User.Property.Player.CharNo);
                second.Send(invite);
                Play.Until(() => null != UnityEngine.GameObject.Find("QuickChat/BtnAccept"), "the guild invitation");
                Play.Tap("QuickChat/BtnAccept");
                Play.Until(() => null != Logic.Static.Entity.User.Property.Guilder.Guild, "the guild joined");

                Play.Tap("ChatButton");
                Play.Tap("Tab/Guild");
                Play.Tap("BtnInputBox");
                Play.Type("hi guild");
                Play.Until(() => Rows(NGameObject.NControl.NChat.Type.Guild).Contains("Hero1: hi guild"), "the player's guild line");
                // The guild notice carries the number, name and text with no leading result byte,
                // unlike the party notice.
                Reader heard = second.Expect(Code.Game.User.SN_ChatGuild);
                ulong charNo;
                string name, text;
                heard.Read(out charNo);
                heard.Read(out name);
                heard.Read(out text);
                Assert.Equal("Hero1", name);
                Assert.Equal("hi guild", text);

                Writer said = new Writer(Code.Game.User.QA_ChatGuild);
                said.Write("hello Hero1");
                second.Send(said);
                Play.Until(() => Rows(NGameObject.NControl.NChat.Type.Guild).Contains("Hero2: hello Hero1"), "Hero2's guild line");
                // "heard by 2" counts both guild members, Hero1 and Hero2.
                Assert.True(Play.ServerSaid("QA_ChatGuild: Hero1 says \"hi guild\" to its guild, heard by 2"));
                Assert.False(Play.ServerSaid("nobody hears"));
            }
            finally
            {
                Play.Stop();
            }
        }

        /// <summary>
        /// Reads the description text of every row in the road map's navigation list, in list
        /// order.
        /// </summary>
        private static string[] NavigationRows(NGameObject.NObject.Field field)
        {
            return field.FieldMap.Control.NavigationList.ListItem.Select(row => row.Item.GetComponent<NGameObject.NControl.NFieldMap.NavigationListItem>().Description.Label.text).ToArray();
        }

        private static void TapPoint(NGameObject.NObject.Field field, string world)
        {
            // Taps the button of the map point whose world code matches; Single throws if no
            // point, or more than one, has that code. The wait follows so that the list is read
            // only after the tap has been handled.
            UnityEngine.Input.Tap(field.FieldMap.PointTree.Single(point => world == point.Key.Code).Value.PointObject.Button.gameObject);
            Play.Wait(5);
        }

        // Hero2's friend request is accepted from the quick chat; the road map's friend tab asks
        // where the friends who play stand and lists Hero2 at its world's point, and at another
        // world's point lists no friend.
        [Fact]
        public void TheRoadMapShowsWhereFriendsPlay()
        {
            Isolated.Run(typeof(ChatPartyRepliesTests), nameof(FriendsLocation));
        }

        private static void FriendsLocation()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                PartyTests.Second second = PartyTests.Second.Enter("Hero2");
                Writer request = new Writer(Code.Game.User.QA_FriendRequest);
                request.Write(Logic.Static.Entity.User.Property.Player.CharNo);
                second.Send(request);
                Play.Until(() => null != UnityEngine.GameObject.Find("QuickChat/BtnAccept"), "the friend request");
                Play.Tap("QuickChat/BtnAccept");
                // Matching the prefix alone is enough, because only the fact that the request was
                // accepted matters here.
                Play.Until(() => Play.ServerSaid("QA_FriendAccept: "), "the friends made");

                Play.Tap("MapButton");
                // The map counts as ready once both of its points are in the point tree.
                Play.Until(() => null != field.FieldMap && null != field.FieldMap.Control && 2 == field.FieldMap.PointTree.Count, "the road map open");
                Play.Tap("LeftTab/Friend");
                Play.Until(() => NavigationRows(field).Any(row => row.EndsWith("Hero2")), "Hero2 listed");
                Assert.True(Play.ServerSaid("QA_ReadFriendsLocation: Hero1 finds 1 friend(s) playing, Hero2 in world 1"));

                // Field02 is not Hero2's world, so its list must not name Hero2; after going back
                // to Field01, the list names Hero2 again.
                TapPoint(field, "Field02");
                Assert.DoesNotContain(NavigationRows(field), row => row.EndsWith("Hero2"));
                TapPoint(field, "Field01");
                Assert.Contains(NavigationRows(field), row => row.EndsWith("Hero2"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
