/*
 * Checks the guild leader hand-over through the client's member list. The leader creates Dragons,
 * a second character joins by raw request, and the leader accepts it from the join tab. On the
 * overall tab, Hero2's row opens its info and then the change leader group, whose ok makes Hero2
 * master. Shown then confirms the messages, and the server's log proves that the former leader's
 * later tap sent nothing.
 */
using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GuildLeaderTests
    {
        /// <summary>
        /// Returns true when any shown system message equals the text exactly, so the check does
        /// not depend on which message is newest.
        /// </summary>
        private static bool Shown(NGameObject.NObject.Field field, string message)
        {
            return field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>().Any(item => item._text.Label.text == message);
        }

        // A member's row's info button opens that member's info. The leader's change leader button
        // on a member's row opens the manage popup's change
        // leader group on that member, whose ok hands the guild over: the member is the master, the
        // old leader a normal member, and then its own change leader button only tells it that it
        // is not the master, opening nothing.
        [Fact]
        public void TheLeaderHandsTheGuildToAMember()
        {
            Isolated.Run(typeof(GuildLeaderTests), nameof(ChangeLeader));
        }

        private static void ChangeLeader()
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
                // The guild just created is the server's first, so number 1 addresses it.
                request.Write(1UL);
                second.Send(request);
                var guild = Logic.Static.Entity.User.Property.Guilder.Guild;
                Play.Until(() => 1 == guild.JoinTree.Count, "the request listed");
                // The plain Join tab is used here because this session starts without the
                // GuildReform contents.
                Play.Tap("InfoGroup/Tab/Join");
                Play.Until(() => null != UnityEngine.GameObject.Find("Item(Clone)/AcceptButton"), "the request's row");
                Play.Tap("Item(Clone)/AcceptButton");
                Play.Until(() => 2 == guild.GuilderTree.Count, "Hero2 taken in");

                Play.Tap("InfoGroup/Tab/Overall");
                var list = field.GuildMenu.Control.InfoGroup.GuilderList;
                // The names fill in after the rows appear, so the wait holds until both labels
                // read as characters.
                Play.Until(() => 2 == list.ListItem.Count && list.ListItem.All(row => (row.Item as NGameObject.NControl.NGuildMenu.GuilderListItem).NameText.Label.text.StartsWith("Hero")), "both members listed");
                var hero2 = list.ListItem.Select(row => row.Item as NGameObject.NControl.NGuildMenu.GuilderListItem).First(row => row.NameText.Label.text == "Hero2");
                // The buttons are tapped on Hero2's row object itself, since a path like
                // Item(Clone) would hit the first row, whichever member it is.
                UnityEngine.Input.Tap(hero2.InfoButton.gameObject, 0);
                Play.Until(() => null != field.SelectUser && null != field.SelectUser.Control && "Hero2" == field.SelectUser.Control.CharName, "Hero2's info");
                Assert.True(Play.ServerSaid("QA_UserMiniView: Hero1 views Hero2"));
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Until(() => null == field.SelectUser, "the info closed");
                UnityEngine.Input.Tap(hero2.ChangeLeaderButton.gameObject, 0);
                Play.Wait(2);
                Play.Until(() => null != field.GuildManagePopup && null != field.GuildManagePopup.Control, "the change leader popup");
                Assert.True(field.GuildManagePopup.Control.ChangeLeaderGroup.gameObject.activeSelf);
                Play.Tap("ChangeLeaderGroup/OkButton");
                Play.Until(() => Play.ServerSaid("QA_ChangeLeader: Hero1 hands Dragons to Hero2"), "the guild handed over");
                var info = field.GuildMenu.Control.InfoGroup;
                Play.Until(() => "Hero2" == info.GuildMasterName.Label.text, "the new master shown");
                Play.Until(() => Shown(field, "Hero2 is the guild's new master."), "the new master message");
                // The client no longer counts Hero1 as the guild's leader.
                Assert.False(NGameProcess.NField.NFunction.Guild.IsGuildLeader(Logic.Static.Entity.User));

                // After the hand-over any change leader button only shows the not-master message
                // and opens no popup.
                Play.Tap("Item(Clone)/ChangeLeaderButton");
                Play.Until(() => Shown(field, "Only the guild's master may do that."), "the not master message");
                Assert.Null(field.GuildManagePopup);
                // Exactly one QA_ChangeLeader line proves the second tap reached the server not at
                // all.
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_ChangeLeader")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
