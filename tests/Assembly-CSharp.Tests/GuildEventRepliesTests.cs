/*
 * Plays guild-related requests end to end, each fact running its scenario in its own Isolated.Run
 * with a Play session that a finally block always stops. Scenarios drive the client by tapping
 * object paths and then waiting with Play.Until on client state or on lines the server logged,
 * read through Play.ServerSaid. A second character from PartyTests.Second plays another member by
 * sending raw packets built with Packet.Writer and awaiting their replies with Expect. TapPoint,
 * Members and LastMessage read the road map and system message widgets that the checks depend on.
 */
using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GuildEventRepliesTests
    {
        /// <summary>
        /// Looks up the road map point whose key code equals the world name and taps its button.
        /// First throws when no point has that code, so the map's PointTree must be filled before
        /// this is called. The short wait lets the tap's effect land before the caller checks the
        /// list.
        /// </summary>
        private static void TapPoint(NGameObject.NObject.Field field, string world)
        {
            UnityEngine.Input.Tap(field.FieldMap.PointTree.First(point => world == point.Key.Code).Value.PointObject.Button.gameObject);
            Play.Wait(5);
        }

        /// <summary>
        /// The road map's navigation rows of characters (beside the world's monsters and NPCs).
        /// </summary>
        private static System.Collections.Generic.List<string> Members(NGameObject.NObject.Field field)
        {
            // Keeps only rows that carry a NavigationListItem whose label contains "Hero", which
            // is how character rows are told apart from the other navigation rows. It returns the
            // labels in list order, or an empty list when no character is listed.
            return field.FieldMap.Control.NavigationList.ListItem
                .Select(row => row.Item.GetComponent<NGameObject.NControl.NFieldMap.NavigationListItem>())
                .Where(item => null != item && item.Description.Label.text.Contains("Hero")).Select(item => item.Description.Label.text).ToList();
        }

        private static string LastMessage(NGameObject.NObject.Field field)
        {
            // Returns the text of the first MsgItem found under the system message control. The
            // checks treat it as the newest message, and the indexing throws when no message is
            // shown.
            return field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text;
        }

        // The guild search popup's number tab searches by the guild's number: a text that is no
        // number is refused with the game's message and nothing is sent, a number of no guild
        // lists none, and the guild's own number lists it.
        [Fact]
        public void AGuildIsFoundByItsNumber()
        {
            Isolated.Run(typeof(GuildEventRepliesTests), nameof(SearchByNumber));
        }

        private static void SearchByNumber()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("GuildMenu/Button");
                // The search group is active only while the player has no guild, so this wait also
                // proves the player starts guildless.
                Play.Until(() => null != field.GuildMenu && null != field.GuildMenu.Control && field.GuildMenu.Control.SearchGroup.gameObject.activeSelf, "the guild window's search");
                Play.Tap("SearchGroup/CreateButton");
                Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the create popup");
                Play.Type("Dragons");
                Play.Tap("guildsearchpopup(Clone)/CreateGroup/CreateButton");
                var info = field.GuildMenu.Control.InfoGroup;
                Play.Until(() => info.gameObject.activeSelf && info.GuildName.Label.text == "Dragons", "the new guild shown");
                // The search group is captured once, and the later checks read its SearchList
                // after each reply fills it.
                var search = field.GuildMenu.Control.SearchGroup;

                // The info group's search button switches the window back to the search group,
                // whose own button then opens the popup.
                Play.Tap("InfoGroup/SearchButton");
                Play.Tap("SearchGroup/SearchButton");
                Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the search popup");
                Play.Tap("TargetTab/GuildNo");
                Play.Tap("guildsearchpopup(Clone)/SearchGroup/InputButton");
                Play.Type("abc");
                Play.Tap("guildsearchpopup(Clone)/SearchGroup/SearchButton");
                // The text "abc" is refused before any request is made, so the popup stays open,
                // as the next assert checks.
                Play.Until(() => LastMessage(field) == "Check the guild name or number you typed.", "the wrong text message");
                Assert.NotNull(field.GuildSearchPopup);

                Play.Tap("guildsearchpopup(Clone)/SearchGroup/InputButton");
                Play.Type("7");
                Play.Tap("guildsearchpopup(Clone)/SearchGroup/SearchButton");
                // Both the server's count and the emptied list must agree that no guild has number
                // 7.
                Play.Until(() => Play.ServerSaid("QA_SearchNo: Hero1 finds 0 guild(s) numbered 7") && 0 == search.SearchList.ListItem.Count, "no guild numbered 7");

                // A search that went to the server closes the popup, so it is opened again and the
                // number tab chosen anew.
                Play.Tap("SearchGroup/SearchButton");
                Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the search popup again");
                Play.Tap("TargetTab/GuildNo");
                Play.Tap("guildsearchpopup(Clone)/SearchGroup/InputButton");
                Play.Type("1");
                Play.Tap("guildsearchpopup(Clone)/SearchGroup/SearchButton");
                // The guild created above is the server's first, so it gets number 1; the 1UL join
                // requests in the other scenarios rely on the same numbering.
                Play.Until(() => Play.ServerSaid("QA_SearchNo: Hero1 finds 1 guild(s) numbered 1") && 1 == search.SearchList.ListItem.Count, "the guild numbered 1");
                // The cast uses as, so a row of another type would surface as a null reference on
                // the next line.
                var row = search.SearchList.ListItem[0].Item as NGameObject.NControl.NGuildMenu.SearchListItem;
                Assert.Equal("Dragons", row.NameText.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The road map's guild tab asks where the guild's members are: a player in no guild is
        // refused and the focused point lists no one; once it has joined a second player's guild,
        // the point of the world they stand in lists the other member (not the player itself).
        [Fact]
        public void TheRoadMapsGuildTabListsTheMembersInAWorld()
        {
            Isolated.Run(typeof(GuildEventRepliesTests), nameof(GuilderLocation));
        }

        private static void GuilderLocation()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                // Hero2 creates Dragons with a raw QA_Create, and awaiting SN_Join ensures the
                // guild exists before Hero1 looks for it.
                var second = PartyTests.Second.Enter("Hero2");
                var create = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_Create);
                create.Write("Dragons");
                second.Send(create);
                second.Expect(Logic.NProtocol.NCode.Game.Guild.SN_Join);
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

                Play.Tap("MapButton");
                // The wait for both points ensures TapPoint's lookup of Field01 cannot miss.
                Play.Until(() => null != field.FieldMap && null != field.FieldMap.Control && 2 == field.FieldMap.PointTree.Count, "the road map");
                Play.Tap("fieldmap(Clone)/LeftTab/Guild");
                // Hero1 has no guild yet, so the server refuses, ListLocation stays null and
                // tapping a point lists no character.
                Play.Until(() => Play.ServerSaid("QA_ReadGuilderLocation: refused, no guild"), "the refusal");
                TapPoint(field, "Field01");
                Assert.Null(field.FieldMap.ListLocation);
                Assert.Empty(Members(field));
                Play.Tap("fieldmap(Clone)/CloseButton");

                Play.Tap("GuildMenu/Button");
                // The recommendation list must hold exactly Hero2's guild, so the single
                // Item(Clone)/JoinButton path below reaches it.
                Play.Until(() => null != field.GuildMenu && null != field.GuildMenu.Control && 1 == field.GuildMenu.Control.SearchGroup.SearchList.ListItem.Count, "the guild recommended");
                Play.Tap("Item(Clone)/JoinButton");
                Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the join popup");
                Play.Tap("guildsearchpopup(Clone)/JoinGroup/FirstJoinOkButton");
                // Awaiting SN_JoinList on Hero2 proves the request reached the leader before it
                // answers.
                second.Expect(Logic.NProtocol.NCode.Game.Guild.SN_JoinList);
                var accept = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_AcceptJoin);
                // The accept names the applicant by both its character number and its name, read
                // from the client's own player.
                accept.Write(Logic.Static.Entity.User.Property.Player.CharNo);
                accept.Write("Hero1");
                second.Send(accept);
                Play.Until(() => null != Logic.Static.Entity.User.Property.Guilder.Guild, "the guild joined");
                // Escape closes the guild window so that the map button can be tapped again.
                Play.Key(UnityEngine.KeyCode.Escape);

                Play.Tap("MapButton");
                Play.Until(() => null != field.FieldMap && null != field.FieldMap.Control && 2 == field.FieldMap.PointTree.Count, "the road map again");
                Play.Tap("fieldmap(Clone)/LeftTab/Guild");
                Play.Until(() => null != field.FieldMap.ListLocation, "the members' places");
                // The server reports both members in world 1, yet the point must list only Hero2
                // because the client leaves out the player itself.
                Assert.True(Play.ServerSaid("QA_ReadGuilderLocation: Hero1 finds 2 member(s) of Dragons: Hero2 in world 1, Hero1 in world 1"));
                TapPoint(field, "Field01");
                Play.Until(() => 1 == Members(field).Count, "the other member listed");
                // EndsWith is used because the row's label holds more than the bare name.
                Assert.EndsWith("Hero2", Members(field)[0]);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The reform's notice board names the writer of each notice: the notices of a member who
        // has left the guild (whose view the guild's list no longer holds) are named by the view
        // that the board asks the server for.
        [Fact]
        public void TheNoticeBoardAsksForAFormerMembersName()
        {
            Isolated.Run(typeof(GuildEventRepliesTests), nameof(NoticeWriterView));
        }

        private static void NoticeWriterView()
        {
            Play.Start(true, "--contents GuildReform");
            try
            {
                // CreateGuild leaves the player as leader of Dragons with the guild window open
                // and returns the field.
                NGameObject.NObject.Field field = GuildReformTests.CreateGuild();
                var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                var second = PartyTests.Second.Enter("Hero2");
                var request = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_RequestJoin);
                request.Write(1UL);
                second.Send(request);
                // Waiting for the request in JoinTree ensures the join tab's row exists before it
                // is tapped.
                Play.Until(() => 1 == guild.JoinTree.Count, "the request listed");
                Play.Tap("InfoGroup/Tab/ReformJoin");
                Play.Until(() => null != UnityEngine.GameObject.Find("Item(Clone)/AcceptButton"), "the request's row");
                Play.Tap("Item(Clone)/AcceptButton");
                Play.Until(() => 2 == guild.GuilderTree.Count, "Hero2 taken in");
                // Each notice waits for its SN_WriteNotice, so both are stored under Hero2 before
                // it leaves.
                foreach (string text in new[] { "Welcome", "Banquet tonight" })
                {
                    var write = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_WriteNotice);
                    write.Write(text);
                    second.Send(write);
                    second.Expect(Logic.NProtocol.NCode.Game.Guild.SN_WriteNotice);
                }
                // After Hero2 exits, GuilderTree drops back to one, so the board cannot name the
                // notices from the guild's member list.
                second.Send(new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_Exit));
                Play.Until(() => 1 == guild.GuilderTree.Count, "Hero2 gone");

                Play.Tap("InfoGroup/Tab/ReformNoticeBoard");
                var list = field.GuildMenu.Control.InfoGroup.NoticeList;
                // Both rows carry Hero2 only once the per-notice view replies have arrived.
                Play.Until(() => 2 == list.ListItem.Count && list.ListItem.All(row => "Hero2" == (row.Item as NGameObject.NControl.NGuildMenu.NoticeListItem).NameText.Label.text), "both notices named");
                // One view request is expected per notice, so notices 1 and 2 are each asked for.
                Assert.True(Play.ServerSaid("QA_ReadNoticeView: Hero1 views the writer Hero2 of notice 1 of Dragons"));
                Assert.True(Play.ServerSaid("QA_ReadNoticeView: Hero1 views the writer Hero2 of notice 2 of Dragons"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The developer option's online ID choice (the old option's TJStageFailed button) links
        // the account to that online ID of the stand-in's online center, as the ID list's choice
        // does; a second choice is refused with the game's message, the link as it was.
        [Fact]
        public void TheDeveloperOptionChoosesTheOnlineID()
        {
            Isolated.Run(typeof(GuildEventRepliesTests), nameof(ChoiceOnlineID));
        }

        private static void ChoiceOnlineID()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // The association object is captured once, and the checks below read its stock for
                // the linked type.
                var association = Logic.Static.Entity.Account.Association;
                // The console opens the old option screen that holds the TJStageFailed button.
                Play.OpenConsole();
                Play.Until(() => null != field.Option && null != field.Option.Control, "the old option");
                Play.Tap("TJStageFailed");
                Play.Until(() => null != association.GetStock(Logic.NFeature.NProperty.Association.Type.MapleOnline), "the link");
                // The linked ForeignID must be the ID the choice picked.
                Assert.Equal("testuser01", association.GetStock(Logic.NFeature.NProperty.Association.Type.MapleOnline).ForeignID);
                Play.Until(() => LastMessage(field) == "Your online account is linked.", "the link's notice");

                Play.Tap("TJStageFailed");
                // The second choice is refused with a message, and the ForeignID check below shows
                // the link is left as it was.
                Play.Until(() => LastMessage(field) == "This account is linked to an online account already.", "the refusal");
                Assert.True(Play.ServerSaid("QA_ChoiceOnlineID: refused, account linked already"));
                Assert.Equal("testuser01", association.GetStock(Logic.NFeature.NProperty.Association.Type.MapleOnline).ForeignID);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The developer option's rank button submits its score to the ranking part, which keeps
        // the character's last one (the client reads no answer); a second submit updates it.
        [Fact]
        public void TheDeveloperOptionSubmitsARankingScore()
        {
            Isolated.Run(typeof(GuildEventRepliesTests), nameof(ScoreInsertUpdate));
        }

        private static void ScoreInsertUpdate()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenConsole();
                Play.Until(() => null != field.Option && null != field.Option.Control, "the old option");
                Play.Tap("RankButton");
                // The first tap logs "submits" and the second logs "updates" with the same values,
                // so the server tells a character's first score from a later one.
                Play.Until(() => Play.ServerSaid("QA_ScoreInsertUpdate: Hero1 submits score 33, record 816"), "the score submitted");
                Play.Tap("RankButton");
                Play.Until(() => Play.ServerSaid("QA_ScoreInsertUpdate: Hero1 updates its score 33, record 816"), "the score updated");
                // No ranking popup opens, since the client reads no answer to the submit.
                Assert.Null(field.RankingPopup);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The guild agit's banquet NPC lets a member feast at its guild's banquet held now: while
        // the client's guild knows of no banquet held (its info from before the banquet) the touch
        // sends nothing; after a field join it feasts for the config's stamina, once a banquet.
        [Fact]
        public void AMemberFeastsAtTheBanquetOnce()
        {
            Isolated.Run(typeof(GuildEventRepliesTests), nameof(BanquetEnter));
        }

        private static void BanquetEnter()
        {
            Play.Start(true, "--contents GuildReform");
            try
            {
                NGameObject.NObject.Field field = GuildReformTests.CreateGuild("Inventory Cash 1000");
                Play.Tap("Reform_PartyButton");
                Play.Until(() => null != field.GuildBanquetPopup && null != field.GuildBanquetPopup.Control, "the banquet popup");
                Play.Tap("OpenBanquet");
                // The fixed wait before confirming lets the banquet start popup come up so that
                // its confirm button can be found.
                Play.Wait(30);
                Play.Tap("BanquetStart/BtnConfirm");
                Play.Until(() => Play.ServerSaid("QA_BanquetCreate: Hero1 opens a banquet of Dragons until"), "the banquet opened");
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Until(() => null == field.GuildBanquetPopup, "the banquet popup closed");
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Until(() => null == field.GuildMenu, "the guild window closed");
                Play.Tap("GuildMenu/Button");
                Play.Until(() => null != UnityEngine.GameObject.Find("Reform_StrongHoldButton"), "the guild window again");
                Play.Tap("Reform_StrongHoldButton");
                Play.Until(() => null != field.GuildSimplePopup && null != field.GuildSimplePopup.Control, "the question");
                Play.Tap("MoveAgit/BtnConfirm");
                // The agit is recognised by the world's logic index and by the banquet NPC being
                // present.
                Play.Until(() => field.PC.ActionNew.IsEnter && 31100 == field.World.Flyweight.Logic.Index && null != UnityEngine.GameObject.Find("Npc_Banquet"), "the agit entered");
                Play.Tap("Npc_Banquet");
                Play.Wait(30);
                // The client's guild info predates the banquet, so the touch must send no
                // QA_BanquetEnter at all.
                Assert.False(Play.ServerSaid("QA_BanquetEnter"));

                // The channel move rejoins the field, and the fresh guild info then holds the
                // banquet, so the field reference is read again.
                Play.MoveChannel();
                field = NGameObject.NObject.Static.Instance.Field;
                Play.Until(() => field.PC.ActionNew.IsEnter && null != UnityEngine.GameObject.Find("Npc_Banquet"), "the agit again");
                // The stamina before the feast is kept so the wait below can notice the separate
                // update.
                int stamina = Logic.Static.Entity.Account.GetStamina();
                Play.Tap("Npc_Banquet");
                Play.Until(() => LastMessage(field) == "You feast at the guild's banquet: stamina +50.", "the feast");
                Assert.True(Play.ServerSaid("QA_BanquetEnter: Hero1 feasts at the banquet of Dragons until"));
                // The new stamina comes in a packet of its own (SN_UpdateStamina) after the answer.
                Play.Until(() => stamina != Logic.Static.Entity.Account.GetStamina(), "the feast's stamina");
                // The value is absolute: with the +50 from the message, the account must have had
                // 100 before the feast.
                Assert.Equal(150, Logic.Static.Entity.Account.GetStamina());
                Play.Tap("Npc_Banquet");
                Play.Until(() => Play.ServerSaid("QA_BanquetEnter: refused, Hero1 has feasted at this banquet"), "the second feast refused");
                // The refused second feast leaves stamina at 150.
                Assert.Equal(150, Logic.Static.Entity.Account.GetStamina());
            }
            finally
            {
                Play.Stop();
            }
        }

        // The reform's banquet popup names each banquet's host: a banquet whose host has left the
        // guild (and whose view the guild's info, read at the field join, lacks) is named by the
        // view that the popup asks the server for.
        [Fact]
        public void TheBanquetPopupAsksForAFormerMembersName()
        {
            Isolated.Run(typeof(GuildEventRepliesTests), nameof(BanquetHostView));
        }

        private static void BanquetHostView()
        {
            Play.Start(true, "--contents GuildReform");
            try
            {
                GuildReformTests.CreateGuild();
                var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                var second = PartyTests.Second.Enter("Hero2");
                var command = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Develop.QA_Command);
                command.Write("Inventory Cash 1000");
                second.Send(command);
                // Hero2 waits for the command's echo, so its cash is in place before it opens a
                // banquet.
                second.Expect(Logic.NProtocol.NCode.Game.Develop.QA_Command);
                var request = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_RequestJoin);
                request.Write(1UL);
                second.Send(request);
                Play.Until(() => 1 == guild.JoinTree.Count, "the request listed");
                Play.Tap("InfoGroup/Tab/ReformJoin");
                Play.Until(() => null != UnityEngine.GameObject.Find("Item(Clone)/AcceptButton"), "the request's row");
                Play.Tap("Item(Clone)/AcceptButton");
                Play.Until(() => 2 == guild.GuilderTree.Count, "Hero2 taken in");
                // Hero2 hosts the banquet and then leaves, so the host is no longer in the guild's
                // member list.
                second.Send(new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_BanquetCreate));
                second.Expect(Logic.NProtocol.NCode.Game.Guild.SN_BanquetCreate);
                second.Send(new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_Exit));
                Play.Until(() => 1 == guild.GuilderTree.Count, "Hero2 gone");
                // Escape closes the guild window and the short wait lets it go before the channel
                // move.
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Wait(10);

                Play.MoveChannel();
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // The field join's guild info (SN_Info) brings a new guild, which may come after the
                // channel's sync: the player's guild is read again until it holds the banquet.
                Play.Until(() => null != Logic.Static.Entity.User.Property.Guilder.Guild && 1 == Logic.Static.Entity.User.Property.Guilder.Guild.BanquetTree.Count, "the banquet in the guild's info");
                guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                // The host's view is missing from the guild info read at the join, which is what
                // makes the popup ask for it.
                Assert.Null(guild.BanquetTree.Values.First().viewData);
                Play.Tap("GuildMenu/Button");
                Play.Until(() => null != UnityEngine.GameObject.Find("Reform_PartyButton"), "the guild window");
                Play.Tap("Reform_PartyButton");
                // Opening the party popup sends the view request, and viewData fills when the
                // reply lands.
                Play.Until(() => null != guild.BanquetTree.Values.First().viewData, "the host's view");
                Assert.Equal("Hero2", guild.BanquetTree.Values.First().viewData.charName);
                Assert.True(Play.ServerSaid("QA_BanqueView: Hero1 views the host Hero2 of banquet 1 of Dragons"));
            }
            finally
            {
                Play.Stop();
            }
        }

        // A member's level up (here the console's) is told to the guild's members in the field:
        // the leader's guild holds the member's new level.
        [Fact]
        public void AMembersLevelUpIsToldToTheGuild()
        {
            Isolated.Run(typeof(GuildEventRepliesTests), nameof(GuilderLevel));
        }

        private static void GuilderLevel()
        {
            Play.Start(true, "--contents GuildReform");
            try
            {
                GuildReformTests.CreateGuild();
                var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                var second = PartyTests.Second.Enter("Hero2");
                var request = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_RequestJoin);
                request.Write(1UL);
                second.Send(request);
                Play.Until(() => 1 == guild.JoinTree.Count, "the request listed");
                Play.Tap("InfoGroup/Tab/ReformJoin");
                Play.Until(() => null != UnityEngine.GameObject.Find("Item(Clone)/AcceptButton"), "the request's row");
                Play.Tap("Item(Clone)/AcceptButton");
                // Waiting until every member has viewData keeps the name lookup below from hitting
                // a null view.
                Play.Until(() => 2 == guild.GuilderTree.Count && guild.GuilderTree.Values.All(guilder => null != guilder.viewData), "Hero2 taken in");
                var hero2 = guild.GuilderTree.Values.First(guilder => "Hero2" == guilder.viewData.charName);
                // Assert.Same checks reference identity: the member's level is the very entry of
                // its job's LevelTree for level 1.
                Assert.Same(hero2.viewData.job.LevelTree[1], hero2.viewData.level);

                var command = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Develop.QA_Command);
                command.Write("Inventory Level 5");
                second.Send(command);
                // After the console level-up, the level must become LevelTree's entry 5, told to
                // Hero1 through the guild.
                Play.Until(() => hero2.viewData.job.LevelTree[5] == hero2.viewData.level, "Hero2's new level");
                Assert.True(Play.ServerSaid("Hero2's level 5 told to the members of Dragons"));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
