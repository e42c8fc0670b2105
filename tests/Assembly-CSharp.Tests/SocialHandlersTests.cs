/*
 * Checks that buttons on the guild notice board, the guild search list and the guild member and
 * join lists reach the game's own handlers, confirming each effect on screen and in the lines the
 * server logs. Each public fact passes its private body to Isolated.Run, and every body pairs
 * Play.Start with Play.Stop in a finally, so the game stops even when a wait or an assertion
 * throws. Other players are PartyTests.Second clients that send packets built with Packet.Writer,
 * so guilds, requests and members arrive as they would from elsewhere. Most waits use Play.Until
 * with a description of what is awaited; fixed Play.Wait calls appear only before some popups and
 * where an absence is checked.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The social screens' buttons that take the game's own handlers joined to them.
    public class SocialHandlersTests
    {
        /// <summary>
        /// Indexes the first MsgItem under the system message control and returns its label, so it
        /// assumes at least one message item exists; the tests treat that item as the message last
        /// shown.
        /// </summary>
        private static string LastMessage(NGameObject.NObject.Field field)
        {
            return field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text;
        }

        // A notice row's rewrite button opens the write popup for that notice, which refuses a text
        // over the condition's length as typed and sends the rewrite on its ok; the row's delete
        // button asks, and its ok deletes the notice from the board.
        [Fact]
        public void NoticeRowsRewriteAndDelete()
        {
            // The body is named by type and nameof, so renaming the private method keeps
            // Isolated.Run pointed at it.
            Isolated.Run(typeof(SocialHandlersTests), nameof(RewriteAndDelete));
        }

        private static void RewriteAndDelete()
        {
            // The reform contents match the Reform tab paths tapped below; the tests started
            // without them tap the plain Join and Overall tabs instead.
            Play.Start(true, "--contents GuildReform,GuildSearchReform");
            try
            {
                // CreateGuild leaves Hero1 leading a guild that the server lines below call
                // Dragons.
                NGameObject.NObject.Field field = GuildReformTests.CreateGuild();
                Play.Tap("InfoGroup/Tab/ReformNoticeBoard");
                // The server's count of 0 proves the board starts empty, so the two writes below
                // leave exactly two rows.
                Play.Until(() => Play.ServerSaid("QA_ReadNotice: Hero1 reads 0 notice(s) of Dragons"), "the notices read");
                foreach (string text in new[] { "Welcome to the Dragons guild", "Banquet tonight" })
                {
                    Play.Tap("Notice_WriteButton");
                    Play.Until(() => null != field.NoticeWritePopup && null != field.NoticeWritePopup.Control, "the write popup");
                    Play.Type(text);
                    Play.Tap("noticewritepopup(Clone)/OkButton");
                    // Waiting for the popup to be gone before the next pass makes the second tap
                    // open a fresh popup rather than reach the one still closing.
                    Play.Until(() => null == field.NoticeWritePopup, "the write popup closed");
                }
                var list = field.GuildMenu.Control.InfoGroup.NoticeList;
                Play.Until(() => 2 == list.ListItem.Count, "both notices listed");

                // The list shows the newest notice first: index 1 holds the first text written,
                // which the server line below calls notice 1.
                var older = list.ListItem[1].Item as NGameObject.NControl.NGuildMenu.NoticeListItem;
                // The row's own button is tapped directly, because a path through Item(Clone)
                // matches either row.
                UnityEngine.Input.Tap(older.ReWriteButton.gameObject);
                Play.Wait(2);
                Play.Until(() => null != field.NoticeWritePopup && null != field.NoticeWritePopup.Control, "the rewrite popup");
                // A 101-character text must be refused as it is typed, leaving TextData empty
                // rather than keeping a shortened text.
                Play.Type(new string('x', 101));
                Play.Until(() => LastMessage(field) == "The text is too long.", "the refusal");
                Assert.Equal(string.Empty, field.NoticeWritePopup.Control.TextData);
                // After the refusal the input has to be opened again before the accepted text is
                // typed.
                Play.Tap("noticewritepopup(Clone)/InputButton");
                Play.Type("Welcome all");
                Play.Tap("noticewritepopup(Clone)/OkButton");
                Play.Until(() => Play.ServerSaid("QA_ReWriteNotice: Hero1 rewrites notice 1 of Dragons: \"Welcome all\""), "the rewrite");
                Play.Until(() => older.ContentText.Label.text == "Welcome all", "the rewritten notice shown");

                // The path finds the top row, which the server line below shows to be notice 2,
                // the newer one, leaving the rewritten notice 1.
                Play.Tap("Item(Clone)/DeleteButton");
                Play.Tap("deletenoticepopup(Clone)/OkButton");
                Play.Until(() => 1 == list.ListItem.Count, "the deleted notice gone");
                // A plain assertion is enough here, because the list shrinking to one row already
                // waited for the delete.
                Assert.True(Play.ServerSaid("QA_DeleteNotice: Hero1 deletes notice 2 of Dragons, 1 left"));
                var left = list.ListItem[0].Item as NGameObject.NControl.NGuildMenu.NoticeListItem;
                Assert.Equal("Welcome all", left.ContentText.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }

        // With two guilds listed, asking one to join shows its row's joining button and the other's
        // impossible one; the joining button takes the request back (the game's message), and both
        // rows offer the join again.
        [Fact]
        public void TheJoiningButtonTakesTheRequestBack()
        {
            Isolated.Run(typeof(SocialHandlersTests), nameof(TakeRequestBack));
        }

        private static void TakeRequestBack()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                // Each pass has another client create a guild and waits for its SN_Join, so both
                // guilds exist before Hero1 opens the search list.
                foreach (string[] leader in new[] { new[] { "Hero2", "Dragons" }, new[] { "Hero3", "Tigers" } })
                {
                    var create = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_Create);
                    create.Write(leader[1]);
                    var second = PartyTests.Second.Enter(leader[0]);
                    second.Send(create);
                    second.Expect(Logic.NProtocol.NCode.Game.Guild.SN_Join);
                }
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("GuildMenu/Button");
                // The window, its control and both recommended rows must all exist before the rows
                // are read.
                Play.Until(() => null != field.GuildMenu && null != field.GuildMenu.Control && 2 == field.GuildMenu.Control.SearchGroup.SearchList.ListItem.Count, "both guilds recommended");
                var list = field.GuildMenu.Control.SearchGroup.SearchList;
                var rows = new[] { list.ListItem[0].Item as NGameObject.NControl.NGuildMenu.SearchListItem, list.ListItem[1].Item as NGameObject.NControl.NGuildMenu.SearchListItem };
                UnityEngine.Input.Tap(rows[0].JoinButton.gameObject);
                Play.Wait(2);
                Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the join popup");
                Play.Tap("guildsearchpopup(Clone)/JoinGroup/FirstJoinOkButton");
                // A nonzero JoiningGuildNo marks Hero1's pending request; 0 means none.
                Play.Until(() => 0 != Logic.Static.Entity.User.Property.Guilder.JoiningGuildNo, "the request to join");
                // While one request is pending, the other guild's row offers only the impossible
                // button.
                Assert.True(rows[1].ImpossibleButton.gameObject.activeSelf);

                Play.Tap("Item(Clone)/JoiningButton");
                Play.Until(() => 0 == Logic.Static.Entity.User.Property.Guilder.JoiningGuildNo, "the request taken back");
                // The expected line is built from rows[0]'s shown name, so the test does not
                // depend on which guild is listed first.
                Assert.True(Play.ServerSaid("QA_UnrequestJoin: Hero1 takes back its request to join " + rows[0].NameText.Label.text));
                Play.Until(() => LastMessage(field) == "You took back your request to join the guild.", "the game's message");
                // With the request gone, both rows offer the join again and the joining button is
                // hidden.
                Assert.True(rows[0].JoinButton.gameObject.activeSelf && rows[1].JoinButton.gameObject.activeSelf);
                Assert.False(rows[0].JoiningButton.gameObject.activeSelf);
            }
            finally
            {
                Play.Stop();
            }
        }

        /// <summary>
        /// Scans the member or join list for the row whose character name matches, returning null
        /// when none does, so callers can wait inside Play.Until for a row to appear or vanish.
        /// </summary>
        private static NGameObject.NControl.NGuildMenu.GuilderListItem Row(NGameObject.NObject.Field field, string name)
        {
            foreach (var listItem in field.GuildMenu.Control.InfoGroup.GuilderList.ListItem)
            {
                var row = listItem.Item as NGameObject.NControl.NGuildMenu.GuilderListItem;
                // A member row reads its name from Guilder and a request row from Joiner; Guilder
                // is checked first, and rows of another type, or with neither set, give no name
                // and are skipped.
                var view = (null == row) ? null : (null != row.Guilder) ? row.Guilder.viewData : (null != row.Joiner) ? row.Joiner.viewData : null;
                if (null != view && view.charName == name)
                    return row;
            }
            return null;
        }

        // The leader's join tab lists three requests; a row's delete button turns that one down
        // (the game's message), the others stay. Once the leader has handed the guild over, the
        // delete button only says that the master may do that, and sends nothing.
        [Fact]
        public void TheLeaderTurnsARequestDown()
        {
            Isolated.Run(typeof(SocialHandlersTests), nameof(TurnDown));
        }

        private static void TurnDown()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("GuildMenu/Button");
                // The search group shows only while Hero1 has no guild, which the create button
                // below needs.
                Play.Until(() => null != field.GuildMenu && null != field.GuildMenu.Control && field.GuildMenu.Control.SearchGroup.gameObject.activeSelf, "the guild window's search");
                Play.Tap("SearchGroup/CreateButton");
                Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the create popup");
                Play.Type("Dragons");
                Play.Tap("guildsearchpopup(Clone)/CreateGroup/CreateButton");
                Play.Until(() => null != Logic.Static.Entity.User.Property.Guilder.Guild, "the guild created");
                var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                var askers = new System.Collections.Generic.List<PartyTests.Second>();
                foreach (string name in new[] { "Hero2", "Hero3", "Hero4" })
                {
                    var request = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_RequestJoin);
                    // Every asker requests guild number 1, which the count of three in JoinTree
                    // below proves to be Hero1's Dragons.
                    request.Write(1UL);
                    var asker = PartyTests.Second.Enter(name);
                    asker.Send(request);
                    askers.Add(asker);
                }
                Play.Until(() => 3 == guild.JoinTree.Count, "the requests listed");
                Play.Tap("InfoGroup/Tab/Join");
                Play.Until(() => null != Row(field, "Hero2") && null != Row(field, "Hero3") && null != Row(field, "Hero4"), "the requests shown");

                UnityEngine.Input.Tap(Row(field, "Hero2").DeleteButton.gameObject);
                // Both the guild's model and the on-screen row must lose Hero2, so the handler's
                // effect is checked on both sides.
                Play.Until(() => 2 == guild.JoinTree.Count && null == Row(field, "Hero2"), "Hero2 turned down");
                Assert.True(Play.ServerSaid("QA_DeleteJoin: Hero1 turns Hero2 down for Dragons, 2 request(s) left"));
                Play.Until(() => LastMessage(field) == "You turned down the request of Hero2.", "the game's message");
                // askers[0] is Hero2, whose own client is told that its pending request was
                // cleared.
                askers[0].Expect(Logic.NProtocol.NCode.Game.Guild.SN_ClearGuildJoining);

                // Hero3 is taken in so that there is a member to hand the guild over to.
                UnityEngine.Input.Tap(Row(field, "Hero3").AcceptButton.gameObject);
                Play.Until(() => 2 == guild.GuilderTree.Count, "Hero3 taken in");
                Play.Tap("InfoGroup/Tab/Overall");
                Play.Until(() => null != Row(field, "Hero3"), "Hero3 listed");
                UnityEngine.Input.Tap(Row(field, "Hero3").ChangeLeaderButton.gameObject);
                Play.Wait(30);
                Play.Tap("ChangeLeaderGroup/OkButton");
                // Once IsGuildLeader is false, Hero1 is no longer master, which sets up the
                // refusal below.
                Play.Until(() => false == NGameProcess.NField.NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User), "the guild handed over");
                Play.Tap("InfoGroup/Tab/Join");
                Play.Until(() => null != Row(field, "Hero4"), "Hero4's request shown");
                UnityEngine.Input.Tap(Row(field, "Hero4").DeleteButton.gameObject);
                Play.Until(() => LastMessage(field) == "Only the guild's master may do that.", "the refusal");
                // The single QA_DeleteJoin line is Hero2's earlier one, proving that the refused
                // tap sent nothing.
                Assert.Equal(1, Play.ServerLines.FindAll(line => line.Contains("QA_DeleteJoin: ")).Count);
            }
            finally
            {
                Play.Stop();
            }
        }

        // A member row's whisper button (the reform's layout) closes the guild window and opens the
        // chat's whisper to that member: an empty input sends nothing, a typed one whispers to it.
        [Fact]
        public void AMemberRowWhispers()
        {
            Isolated.Run(typeof(SocialHandlersTests), nameof(WhisperToMember));
        }

        private static void WhisperToMember()
        {
            Play.Start(true, "--contents GuildReform,GuildSearchReform");
            try
            {
                NGameObject.NObject.Field field = GuildReformTests.CreateGuild();
                var request = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_RequestJoin);
                request.Write(1UL);
                var second = PartyTests.Second.Enter("Hero2");
                second.Send(request);
                // Hero1 is the guild's only member, so the one entry in JoinTree is Hero2's
                // request.
                Play.Until(() => 1 == Logic.Static.Entity.User.Property.Guilder.Guild.JoinTree.Count, "the request listed");
                Play.Tap("InfoGroup/Tab/ReformJoin");
                Play.Until(() => null != Row(field, "Hero2"), "Hero2's request shown");
                UnityEngine.Input.Tap(Row(field, "Hero2").AcceptButton.gameObject);
                Play.Until(() => 2 == Logic.Static.Entity.User.Property.Guilder.Guild.GuilderTree.Count, "Hero2 taken in");
                Play.Tap("InfoGroup/Tab/ReformOverAll");
                Play.Until(() => null != Row(field, "Hero2"), "Hero2 listed");
                // The member's number is taken before the tap, so the whisper's recipient can be
                // matched against it.
                ulong charNo = Row(field, "Hero2").Guilder.charNo;

                UnityEngine.Input.Tap(Row(field, "Hero2").ReformWhisperButton.gameObject);
                var chat = field.Chat.Control;
                // The guild window counts as closed whether it is gone or only disabled.
                Play.Until(() => NGameObject.NControl.NChat.Type.Whisper == chat.TapType && (null == field.GuildMenu || false == field.GuildMenu.Control.IsEnabled()), "the chat's whisper");
                Assert.Equal(charNo, chat.recvCharNo);
                Play.Tap("BtnInputBox");
                Play.Type(string.Empty);
                // An absence cannot be awaited, so a fixed wait passes before checking that no
                // whisper line was logged.
                Play.Wait(30);
                Assert.DoesNotContain(Play.ServerLines, line => line.Contains("QA_ChatWhisper"));
                Play.Tap("BtnInputBox");
                Play.Type("see you at the banquet");
                Play.Until(() => Play.ServerSaid("QA_ChatWhisper: Hero1 whispers \"see you at the banquet\" to Hero2"), "the whisper");
                // Hero2's own client must receive the whisper, not just the server log it.
                second.Expect(Logic.NProtocol.NCode.Game.User.SN_ChatWhisperNew);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
