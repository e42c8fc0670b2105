/*
 * Drives the party popup reached from the party panel, both in the leader's supervise part and in
 * the join part shown to a player without a party. Each test enters Hero1 and, where a second
 * character is needed, logs Hero2 in through PartyTests.Second. Hero2 then sends its party packets
 * directly: QA_Create with two false values, followed by QA_AutomaticRecruit with true, gives it a
 * recruiting party before Hero1 looks for one. The results are checked on the client's
 * Logic.Static.Entity state, the popup's visible parts and the server's logged lines.
 */
using Swift.Infra.Network.Packet;
using Xunit;
using Code = Logic.NProtocol.NCode;

namespace AssemblyCSharp.Tests
{
    public class PartyPopupTests
    {
        // The party panel's info button opens the party popup on its supervise part (the leader's
        // auto recruit on offer); its invite opens the user list, whose row Hero1 invites, and once
        // Hero2 accepts the panel lists both.
        [Fact]
        public void ThePopupsInviteTakesHero2IntoTheParty()
        {
            Isolated.Run(typeof(PartyPopupTests), nameof(Invite));
        }

        private static void Invite()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var field = NGameObject.NObject.Static.Instance.Field;
                var panel = field.MainInterface.Control.PartyPanel;
                // Hero2 is logged in before the panel is used, so the user list can show it later.
                PartyTests.Second second = PartyTests.Second.Enter("Hero2");
                Play.Tap("PartyPanel/ToggleButton");
                // The party of one makes Hero1 its leader, which is why the popup opens on its
                // supervise part.
                Play.Tap("PartyPanel/Single/CreateButton");
                Play.Until(() => panel.Party.gameObject.activeSelf, "the panel's party view");
                Play.Tap("PartyPanel/Party/MultiPartyInfoButton");
                Play.Until(() => null != field.PartyPopup && null != field.PartyPopup.Control, "the party popup");
                var popup = field.PartyPopup.Control;
                // As leader with recruit still off, supervise is shown, join is hidden, and the
                // auto invite button is offered and not disabled.
                Assert.True(popup.PartySupervise.activeSelf);
                Assert.False(popup.PartyJoin.activeSelf);
                Assert.True(popup.AutoInviteButton.gameObject.activeSelf);
                Assert.False(popup.AutoInviteDisable.activeSelf);

                // The invite button closes the popup at once: PartyPopup is already null when the
                // next line checks it, before the user list appears.
                Play.Tap("partypopup(Clone)/InviteButton");
                Assert.Null(field.PartyPopup);
                Play.Until(() => null != UnityEngine.GameObject.Find("Item(Clone)/BtnSelect"), "Hero2 in the user list");
                Play.Tap("Item(Clone)/BtnSelect");
                Play.Tap("InfoSet/BtnPartyInvite");
                Play.Tap("PartyInvite/BtnConfirm");
                // SN_Invite's fields must be read in order; only inviterNo, partyFrame and infra
                // are sent back in CQ_Accept.
                Reader invite = second.Expect(Code.Game.Party.SN_Invite);
                ulong inviterNo;
                uint handle, partyFrame;
                string inviter;
                ushort infra;
                invite.Read(out inviterNo);
                invite.Read(out handle);
                invite.Read(out inviter);
                invite.Read(out partyFrame);
                invite.Read(out infra);
                Writer accept = new Writer(Code.Game.Party.CQ_Accept);
                accept.Write(true);
                accept.Write(inviterNo);
                accept.Write(partyFrame);
                accept.Write(infra);
                second.Send(accept);
                // Hero2 appears in the second member row, after Hero1 in the first.
                Play.Until(() => panel.Party.MemberList[1].GameObject.activeSelf, "Hero2 on the panel");
                Assert.Equal("Hero2", panel.Party.MemberList[1].Name.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The leader's popup turns the party's auto recruit on, and the popup then offers to turn it off.
        [Fact]
        public void TheLeadersAutoInviteTurnsRecruitOn()
        {
            Isolated.Run(typeof(PartyPopupTests), nameof(AutoInvite));
        }

        private static void AutoInvite()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var field = NGameObject.NObject.Static.Instance.Field;
                // The wait below reads AutoInvite on the player object taken here.
                var player = Logic.Static.Entity.User.Property.Player;
                Play.Tap("PartyPanel/ToggleButton");
                Play.Tap("PartyPanel/Single/CreateButton");
                Play.Until(() => field.MainInterface.Control.PartyPanel.Party.gameObject.activeSelf, "the panel's party view");
                Play.Tap("PartyPanel/Party/MultiPartyInfoButton");
                Play.Until(() => null != field.PartyPopup && null != field.PartyPopup.Control, "the party popup");
                Play.Tap("partypopup(Clone)/AutoInviteButton");
                // AutoInvite turning true on the client is awaited, and the server's line then
                // confirms the request reached the server.
                Play.Until(() => player.AutoInvite, "the auto recruit");
                Assert.True(Play.ServerSaid("QA_AutomaticRecruit: Hero1 turns its party's auto recruit on"));
                // The info button is tapped again and the popup awaited, to read its buttons after
                // recruit was turned on.
                Play.Tap("PartyPanel/Party/MultiPartyInfoButton");
                Play.Until(() => null != field.PartyPopup && null != field.PartyPopup.Control, "the party popup");
                // The off button now shows in place of the on button.
                Assert.True(field.PartyPopup.Control.AutoInviteOffButton.gameObject.activeSelf);
                Assert.False(field.PartyPopup.Control.AutoInviteButton.gameObject.activeSelf);
            }
            finally
            {
                Play.Stop();
            }
        }

        // Hero2 on channel 2 invites Hero1 of channel 1: the quick chat's accept opens the channel
        // away popup, whose confirm takes Hero1 to channel 2 and into Hero2's party.
        [Fact]
        public void AnInvitationFromAnotherChannelMovesThere()
        {
            Isolated.Run(typeof(PartyPopupTests), nameof(ChannelAway));
        }

        private static void ChannelAway()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var gameServer = Logic.Static.Entity.GameServer;
                var player = Logic.Static.Entity.User.Property.Player;
                // Hero2 is placed on the channel whose InfraIndex is one past Hero1's, so the two
                // stand on different channels. Passing 0, the default, would have put Hero2 on
                // Hero1's own channel.
                PartyTests.Second second = PartyTests.Second.Enter("Hero2", (ushort)(gameServer.ConnectedChannel.InfraIndex + 1));
                // Hero2 sends CQ_Invite itself, with Hero1's character number and name.
                Writer invite = new Writer(Code.Game.Party.CQ_Invite);
                invite.Write(player.CharNo);
                invite.Write("Hero1");
                second.Send(invite);
                Play.Until(() => null != UnityEngine.GameObject.Find("QuickChat/BtnAccept"), "the invitation");
                Play.Tap("QuickChat/BtnAccept");
                var field = NGameObject.NObject.Static.Instance.Field;
                // The accept does not join at once; the channel away popup must open first, and
                // its confirm starts the move.
                Play.Until(() => null != field.PartyChannelAwayPopup && null != field.PartyChannelAwayPopup.Control, "the channel away popup");
                Play.Tap("partychannelawaypopup(Clone)/BtnConfirm");
                Play.Until(() => null != Logic.Static.Entity.User.Property.Player.Party, "Hero2's party");
                // ChannelIndex 2 after the party arrives shows Hero1 left channel 1, which the
                // server's line also names.
                Assert.Equal(2, gameServer.ConnectedChannel.ChannelIndex);
                Assert.True(Play.ServerSaid("CQ_Accept: Hero1 from channel 1 to channel 2, to join Hero2's party"));
                // The channel away popup has closed once the move and the join are done.
                Assert.Null(NGameObject.NObject.Static.Instance.Field.PartyChannelAwayPopup);
            }
            finally
            {
                Play.Stop();
            }
        }

        // Hero2 leads a party that recruits: Hero1's auto join (the popup's join part) finds it, and
        // the quick chat's accept takes Hero1 into it.
        [Fact]
        public void AutoJoinTakesHero1IntoARecruitingParty()
        {
            Isolated.Run(typeof(PartyPopupTests), nameof(AutoJoin));
        }

        private static void AutoJoin()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var field = NGameObject.NObject.Static.Instance.Field;
                PartyTests.Second second = PartyTests.Second.Enter("Hero2");
                // Hero2 makes its own party with two false values and turns recruit on. Expect
                // blocks until the recruit answer comes back, so the party is recruiting before
                // Hero1 looks for one.
                Writer create = new Writer(Code.Game.Party.QA_Create);
                create.Write(false);
                create.Write(false);
                second.Send(create);
                Writer recruit = new Writer(Code.Game.Party.QA_AutomaticRecruit);
                recruit.Write(true);
                second.Send(recruit);
                second.Expect(Code.Game.Party.QA_AutomaticRecruit);
                Play.Tap("PartyPanel/ToggleButton");
                // Hero1 has no party, so the single view's join button opens the popup on its join
                // part.
                Play.Tap("PartyPanel/Single/JoinButton");
                Play.Until(() => null != field.PartyPopup && null != field.PartyPopup.Control, "the party popup");
                Assert.True(field.PartyPopup.Control.PartyJoin.activeSelf);
                Play.Tap("partypopup(Clone)/AutoJoinButton");
                Play.Until(() => null != UnityEngine.GameObject.Find("QuickChat/BtnAccept"), "the party to join");
                // The server's line shows one recruiting party found with auto join on, and the
                // quick chat's accept button is how that find reaches Hero1.
                Assert.True(Play.ServerSaid("QA_ReadPartyListGroup: Hero1 finds 1 recruiting party in world 1, auto join on"));
                Play.Tap("QuickChat/BtnAccept");
                Play.Until(() => null != Logic.Static.Entity.User.Property.Player.Party, "Hero2's party");
                // The party's leader is Hero2, so Hero1 joined the existing party instead of
                // making one.
                Assert.Equal("Hero2", Logic.Static.Entity.User.Property.Player.Party.Leader.CharName);
            }
            finally
            {
                Play.Stop();
            }
        }

        // Hero2 leads a party that recruits: the popup's find opens the road map on its party tab,
        // whose point of Field01 counts that one party.
        [Fact]
        public void FindCountsTheRecruitingPartiesOnTheRoadMap()
        {
            Isolated.Run(typeof(PartyPopupTests), nameof(Find));
        }

        private static void Find()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var field = NGameObject.NObject.Static.Instance.Field;
                PartyTests.Second second = PartyTests.Second.Enter("Hero2");
                Writer create = new Writer(Code.Game.Party.QA_Create);
                create.Write(false);
                create.Write(false);
                second.Send(create);
                Writer recruit = new Writer(Code.Game.Party.QA_AutomaticRecruit);
                recruit.Write(true);
                second.Send(recruit);
                second.Expect(Code.Game.Party.QA_AutomaticRecruit);
                Play.Tap("RightButton");
                Play.Tap("PartyPanel/ToggleButton");
                Play.Tap("PartyPanel/Single/JoinButton");
                Play.Until(() => null != field.PartyPopup && null != field.PartyPopup.Control, "the party popup");
                Play.Tap("partypopup(Clone)/FindButton");
                // LoadGroupSuccess turning true is the sign that the road map received the party
                // groups. The server's line names world group 27000 as the one searched.
                Play.Until(() => Logic.Static.Entity.PartyGroup.LoadGroupSuccess, "the road map's parties");
                Assert.True(Play.ServerSaid("QA_ReadPartyListGroup: Hero1 finds 1 recruiting party in world group 27000"));
                // The map point is keyed by the player's current world flyweight, and its group
                // count label shows the one recruiting party.
                var point = field.FieldMap.PointTree[Logic.Static.Entity.User.Property.World.Flyweight];
                Assert.Equal("1", point.PointObject.GroupCount.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
