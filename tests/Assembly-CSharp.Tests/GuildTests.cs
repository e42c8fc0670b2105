/*
 * Tests the guild window without the reform contents: creating and searching, joining and leaving,
 * accepting and disbanding, and editing the description and the join level. Each test enters the
 * field as Hero1, and most create the guild Dragons through the window's create popup. The other
 * side of a join is a second client, PartyTests.Second, which sends guild packets directly and
 * waits for the server's replies. Assertions read the window's labels, the system message from
 * LastMessage, the user's guild state and the server's logged lines.
 */
using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GuildTests
    {
        /// <summary>
        /// Returns the label of the first message item under the system message control, which is
        /// taken as the latest message; it throws while no item is shown.
        /// </summary>
        private static string LastMessage(NGameObject.NObject.Field field)
        {
            return field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text;
        }

        // The main interface's guild menu opens the guild window of a character in no guild on its
        // search; its create button opens the create popup, where a name too short is refused with
        // the game's message and nothing is sent, and a typed name creates the guild for the
        // condition's cristals: the window shows it with the player as its master, and a search by
        // name lists it.
        [Fact]
        public void AGuildIsCreatedAndFoundByName()
        {
            Isolated.Run(typeof(GuildTests), nameof(CreateAndSearch));
        }

        private static void CreateAndSearch()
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

                // A one-letter name is refused by the client: the popup stays open, and the single
                // QA_Create line counted later shows that nothing was sent for it.
                Play.Type("A");
                Play.Tap("guildsearchpopup(Clone)/CreateGroup/CreateButton");
                Play.Until(() => LastMessage(field) == "The guild's name is too short.", "the name too short message");
                Assert.NotNull(field.GuildSearchPopup);

                // After the refusal, the name input is tapped so a new name can be typed.
                Play.Tap("guildsearchpopup(Clone)/CreateGroup/NameInputButton");
                Play.Type("Dragons");
                Play.Tap("guildsearchpopup(Clone)/CreateGroup/CreateButton");
                var info = field.GuildMenu.Control.InfoGroup;
                Play.Until(() => info.gameObject.activeSelf && info.GuildName.Label.text == "Dragons", "the new guild shown");
                Assert.Equal("Hero1", info.GuildMasterName.Label.text);
                // Creation here costs 100 cristals, so 300 becomes 200.
                Assert.Equal(200, Logic.Static.Entity.Account.Cash);
                Assert.True(Play.ServerSaid("QA_Create: Hero1 creates guild 1 \"Dragons\" for 100 cristals, cristals 200"));
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_Create: ")));

                // The info group's search button brings back the search group, and its own search
                // button opens the search popup.
                Play.Tap("InfoGroup/SearchButton");
                Play.Tap("SearchGroup/SearchButton");
                Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the search popup");
                // Only part of the name is typed, in lower case, and the server still finds
                // Dragons.
                Play.Type("drag");
                Play.Tap("guildsearchpopup(Clone)/SearchGroup/SearchButton");
                var search = field.GuildMenu.Control.SearchGroup;
                Play.Until(() => Play.ServerSaid("QA_SearchName: Hero1 finds 1 guild(s)") && 1 == search.SearchList.ListItem.Count, "the guild found");
                var row = search.SearchList.ListItem[0].Item as NGameObject.NControl.NGuildMenu.SearchListItem;
                // The leader label is waited for on its own, after the row has appeared.
                Play.Until(() => row.LeaderText.Label.text == "Hero1", "its leader");
                Assert.Equal("Dragons", row.NameText.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }
        // A character in no guild finds a guild (made by a second player) among the recommended,
        // its join button and the popup's ok ask to join, and once the leader accepts the window
        // shows the guild; its leave button opens the leave popup, whose ok stays disabled (and
        // only closes it) until all five boxes are ticked, then it leaves and the window is back on
        // the search.
        [Fact]
        public void AGuildIsJoinedAndLeft()
        {
            Isolated.Run(typeof(GuildTests), nameof(JoinAndLeave));
        }

        private static void JoinAndLeave()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var second = PartyTests.Second.Enter("Hero2");
                // The second client makes the guild with a raw QA_Create and then waits for
                // SN_Join.
                var create = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_Create);
                create.Write("Dragons");
                second.Send(create);
                second.Expect(Logic.NProtocol.NCode.Game.Guild.SN_Join);

                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("GuildMenu/Button");
                Play.Until(() => null != field.GuildMenu && null != field.GuildMenu.Control && 1 == field.GuildMenu.Control.SearchGroup.SearchList.ListItem.Count, "the guild recommended");
                Play.Tap("Item(Clone)/JoinButton");
                Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the join popup");
                Play.Tap("guildsearchpopup(Clone)/JoinGroup/FirstJoinOkButton");
                // JoiningGuildNo becomes 1 while the request to guild 1 is pending.
                Play.Until(() => 1UL == Logic.Static.Entity.User.Property.Guilder.JoiningGuildNo, "the request to join");
                Assert.True(Play.ServerSaid("QA_RequestJoin: Hero1 asks to join Dragons"));

                // The leader's client receives the join list, then accepts by the joining
                // character's number and name, in that order.
                second.Expect(Logic.NProtocol.NCode.Game.Guild.SN_JoinList);
                var accept = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_AcceptJoin);
                accept.Write(Logic.Static.Entity.User.Property.Player.CharNo);
                accept.Write("Hero1");
                second.Send(accept);
                var info = field.GuildMenu.Control.InfoGroup;
                Play.Until(() => info.gameObject.activeSelf && info.GuildName.Label.text == "Dragons", "the guild joined");
                Assert.Equal("Hero2", info.GuildMasterName.Label.text);
                Assert.Equal(2, Logic.Static.Entity.User.Property.Guilder.Guild.GuilderTree.Count);

                Play.Tap("InfoGroup/ExitButton");
                Play.Until(() => null != field.GuildManagePopup && null != field.GuildManagePopup.Control, "the leave popup");
                // Before any box is ticked, the ok tap only closes the popup and the guild is
                // kept.
                Play.Tap("OkDisableButton");
                Assert.Null(field.GuildManagePopup);
                Assert.NotNull(Logic.Static.Entity.User.Property.Guilder.Guild);

                Play.Tap("InfoGroup/ExitButton");
                Play.Until(() => null != field.GuildManagePopup && null != field.GuildManagePopup.Control, "the leave popup again");
                // All five boxes must be ticked before the real ok can leave the guild.
                foreach (string box in new[] { "M", "A", "P", "L", "E" })
                {
                    Play.Tap("ExitGroup/" + box + "Button");
                }
                Play.Tap("ExitGroup/OkButton");
                Play.Until(() => null == Logic.Static.Entity.User.Property.Guilder.Guild && field.GuildMenu.Control.SearchGroup.gameObject.activeSelf, "the guild left");
                // 1 member(s) is the leader, now alone in the guild.
                Assert.True(Play.ServerSaid("QA_Exit: Hero1 leaves Dragons, 1 member(s)"));
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_Exit: ")));
            }
            finally
            {
                Play.Stop();
            }
        }
        // The leader's join tab lists a second player's request and its accept takes it in; the
        // disband button then shows the fail notice while another is in the guild (and nothing is
        // sent), and once the other has left it disbands the guild, the window back on the search.
        [Fact]
        public void TheLeaderAcceptsAndDisbandsWhenAlone()
        {
            Isolated.Run(typeof(GuildTests), nameof(AcceptAndDisband));
        }

        private static void AcceptAndDisband()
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
                var request = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_RequestJoin);
                // Guild 1 is the guild just made.
                request.Write(1UL);
                second.Send(request);
                var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                Play.Until(() => 1 == guild.JoinTree.Count, "the request listed");
                // The join tab shows the pending requests in the guilder list.
                Play.Tap("InfoGroup/Tab/Join");
                var list = field.GuildMenu.Control.InfoGroup.GuilderList;
                Play.Until(() => 1 == list.ListItem.Count && (list.ListItem[0].Item as NGameObject.NControl.NGuildMenu.GuilderListItem).NameText.Label.text == "Hero2", "Hero2's request shown");
                Play.Tap("Item(Clone)/AcceptButton");
                // Both trees change together: the member count rises to 2 and the request list
                // empties.
                Play.Until(() => 2 == guild.GuilderTree.Count && 0 == guild.JoinTree.Count, "Hero2 taken in");
                second.Expect(Logic.NProtocol.NCode.Game.Guild.SN_Join);

                Play.Tap("InfoGroup/DestroyButton");
                Play.Until(() => null != field.GuildManagePopup && null != field.GuildManagePopup.Control, "the disband popup");
                // With Hero2 still in the guild, the popup opens on its fail group, and that
                // group's ok only closes it.
                Assert.True(field.GuildManagePopup.Control.DestroyFailGroup.gameObject.activeSelf);
                Play.Tap("DestroyFailGroup/OkButton");
                Assert.Null(field.GuildManagePopup);

                // Hero2 leaves with an empty QA_Exit, so the leader is the only member left.
                second.Send(new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_Exit));
                Play.Until(() => 1 == guild.GuilderTree.Count, "Hero2 gone");
                Play.Tap("InfoGroup/DestroyButton");
                Play.Until(() => null != field.GuildManagePopup && null != field.GuildManagePopup.Control, "the disband popup again");
                foreach (string box in new[] { "M", "A", "P", "L", "E" })
                {
                    Play.Tap("DestroyGroup/" + box + "Button");
                }
                Play.Tap("DestroyGroup/OkButton");
                Play.Until(() => null == Logic.Static.Entity.User.Property.Guilder.Guild && field.GuildMenu.Control.SearchGroup.gameObject.activeSelf, "the guild disbanded");
                // 0 guild(s) left means the only guild is gone.
                Assert.True(Play.ServerSaid("QA_Destroy: Hero1 disbands Dragons, 0 guild(s) left"));
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_Destroy: ")));
            }
            finally
            {
                Play.Stop();
            }
        }
        // The leader's description button opens the edit popup on the keyboard: a text over the
        // condition's length is refused with the game's message and kept out, a good one goes to
        // the server and the window shows it.
        [Fact]
        public void TheLeaderEditsTheDescription()
        {
            Isolated.Run(typeof(GuildTests), nameof(EditDescription));
        }

        private static void EditDescription()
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

                Play.Tap("InfoGroup/EditDescButton");
                Play.Until(() => null != field.GuildEditPopup && null != field.GuildEditPopup.Control, "the edit popup");
                // 61 letters are refused as typed, so the edit group's text stays empty.
                Play.Type(new string('a', 61));
                Play.Until(() => LastMessage(field) == "The text is too long.", "the too long message");
                Assert.Equal(string.Empty, field.GuildEditPopup.Control.DescEditGroup.TextData);

                // After the refusal, the input button is tapped so a new text can be typed.
                Play.Tap("guildeditpopup(Clone)/DescEditGroup/InputButton");
                Play.Type("We hunt snails");
                Play.Tap("guildeditpopup(Clone)/DescEditGroup/OkButton");
                var info = field.GuildMenu.Control.InfoGroup;
                Play.Until(() => info.DescText.Label.text == "We hunt snails", "the description shown");
                Assert.Null(field.GuildEditPopup);
                Assert.True(Play.ServerSaid("QA_ChangeDescription: Hero1 describes Dragons: \"We hunt snails\""));
            }
            finally
            {
                Play.Stop();
            }
        }
        // The leader's condition button opens the join condition: its level steps stay within the
        // level table (no step below the first level), and its ok sets the guild's join level.
        [Fact]
        public void TheLeaderSetsTheJoinLevel()
        {
            Isolated.Run(typeof(GuildTests), nameof(SetJoinLevel));
        }

        private static void SetJoinLevel()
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

                Play.Tap("InfoGroup/ConditionButton");
                Play.Until(() => null != field.GuildManagePopup && null != field.GuildManagePopup.Control, "the condition popup");
                var level = field.GuildManagePopup.Control.ConditionGroup.Level.Label;
                Assert.Equal("1", level.text);
                // Level 1 is the lowest step, so the down step leaves the level at 1.
                Play.Tap("ConditionGroup/LevelDownButton");
                Assert.Equal("1", level.text);
                // Two up steps from 1 give 3, the level that ok sends.
                Play.Tap("ConditionGroup/LevelUpButton");
                Play.Tap("ConditionGroup/LevelUpButton");
                Assert.Equal("3", level.text);
                Play.Tap("ConditionGroup/OkButton");
                Play.Until(() => 3 == Logic.Static.Entity.User.Property.Guilder.Guild.guildJoinLevel, "the join level set");
                Assert.Null(field.GuildManagePopup);
                Assert.True(Play.ServerSaid("QA_ChangeCondition: Hero1 sets Dragons open from level 3"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
