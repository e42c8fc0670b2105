/*
 * Tests the main interface's party panel, which has two views: Single while the player has no
 * party and Party once one exists. Members opens the panel and checks the single view. It then
 * logs in a second character through PartyTests.Second, which takes Hero1's invitation by reading
 * SN_Invite's fields and echoing them in CQ_Accept. Create makes the party with the single view's
 * create button instead. The local GameObject helper wraps UnityEngine.GameObject.Find, and
 * because its name hides the type inside this class, the return type is written in full.
 */
using Swift.Infra.Network.Packet;
using Xunit;
using Code = Logic.NProtocol.NCode;

namespace AssemblyCSharp.Tests
{
    public class PartyPanelTests
    {
        // The main interface's party panel, opened by its toggle, shows the single view while the
        // player has no party (a second tap then does nothing); once Hero2 accepts Hero1's
        // invitation it lists Hero1, the leader, and Hero2 with the party's size.
        [Fact]
        public void ThePanelListsThePartysMembers()
        {
            Isolated.Run(typeof(PartyPanelTests), nameof(Members));
        }

        private static void Members()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var panel = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.PartyPanel;
                Play.Tap("PartyPanel/ToggleButton");
                // With no party, the first tap shows the panel on its single view.
                Assert.True(panel.Panel.activeSelf);
                Assert.True(panel.Single.gameObject.activeSelf);
                // A second tap on the toggle must not open the party popup, so PartyPopup stays
                // null.
                Play.Tap("PartyPanel/ToggleButton");
                Assert.Null(NGameObject.NObject.Static.Instance.Field.PartyPopup);

                PartyTests.Second second = PartyTests.Second.Enter("Hero2");
                Play.Tap("FriendMenu/Button");
                Play.Until(() => null != GameObject("Item(Clone)/BtnSelect"), "Hero2 in the user list");
                Play.Tap("Item(Clone)/BtnSelect");
                Play.Tap("InfoSet/BtnPartyInvite");
                Play.Tap("PartyInvite/BtnConfirm");
                // The fields are read in the packet's order. handle and inviter are read only to
                // reach partyFrame and infra behind them.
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
                // The accept sends true, then the inviter's number, the party frame and the infra
                // taken from the invite, in that order.
                Writer accept = new Writer(Code.Game.Party.CQ_Accept);
                accept.Write(true);
                accept.Write(inviterNo);
                accept.Write(partyFrame);
                accept.Write(infra);
                second.Send(accept);
                Play.Until(() => panel.Party.gameObject.activeSelf, "the panel's party view");
                // The first row is Hero1 with the leader mark, because Hero1 invited and Hero2
                // joined.
                Assert.Equal("Hero1", panel.Party.MemberList[0].Name.Label.text);
                Assert.True(panel.Party.MemberList[0].LeaderMark.activeSelf);
                Assert.Equal("Hero2", panel.Party.MemberList[1].Name.Label.text);
                // With two members, the count label reads [2/6].
                Assert.Equal("[2/6]", panel.Party.MemberList[1].count.Label.text);
                // The third row is hidden, so the list shows exactly the two members.
                Assert.False(panel.Party.MemberList[2].GameObject.activeSelf);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The single view's create button makes a party of one: the panel lists the player, its leader.
        [Fact]
        public void TheCreateButtonMakesAPartyOfOne()
        {
            Isolated.Run(typeof(PartyPanelTests), nameof(Create));
        }

        private static void Create()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var panel = NGameObject.NObject.Static.Instance.Field.MainInterface.Control.PartyPanel;
                Play.Tap("PartyPanel/ToggleButton");
                Play.Tap("PartyPanel/Single/CreateButton");
                Play.Until(() => panel.Party.gameObject.activeSelf, "the panel's party view");
                // The server's line confirms a party of one, and the hidden second row shows that
                // no one else is listed.
                Assert.True(Play.ServerSaid("QA_Create: Hero1 makes a party of one"));
                Assert.Equal("Hero1", panel.Party.MemberList[0].Name.Label.text);
                Assert.True(panel.Party.MemberList[0].LeaderMark.activeSelf);
                Assert.False(panel.Party.MemberList[1].GameObject.activeSelf);
            }
            finally
            {
                Play.Stop();
            }
        }

        private static UnityEngine.GameObject GameObject(string name)
        {
            return UnityEngine.GameObject.Find(name);
        }
    }
}
