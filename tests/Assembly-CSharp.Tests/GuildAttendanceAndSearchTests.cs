using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The guild's requests that the server stand-in answers: the reform search's new tab, the
    // attendance reward.
    public class GuildAttendanceAndSearchTests
    {
        private const string Contents = "--contents GuildReform,GuildSearchReform";

        private static string LastMessage(NGameObject.NObject.Field field)
        {
            return field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text;
        }

        // A second player who makes a guild of that name for the reform's money.
        private static void MakeGuild(string player, string name)
        {
            var leader = PartyTests.Second.Enter(player);
            var command = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Develop.QA_Command);
            command.Write("Inventory Money 30000");
            leader.Send(command);
            leader.Expect(Logic.NProtocol.NCode.Game.Develop.QA_Command);
            var create = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_Create);
            create.Write(name);
            leader.Send(create);
            leader.Expect(Logic.NProtocol.NCode.Game.Guild.SN_Join);
        }

        // The attendance window's reward button after today's attendance: the reward is for the
        // day before's, so the button is not offered, and its tap tells that the player did not
        // attend then and sends nothing.
        [Fact]
        public void TheRewardWaitsForTheDayAfterTheAttendance()
        {
            Isolated.Run(typeof(GuildAttendanceAndSearchTests), nameof(RewardToday));
        }

        private static void RewardToday()
        {
            Play.Start(true, Contents);
            try
            {
                NGameObject.NObject.Field field = GuildReformTests.CreateGuild();
                Play.Tap("Reform_AttdanceButton");
                Play.Until(() => null != field.GuildAttendance && null != field.GuildAttendance.Control, "the attendance window");
                Play.Tap("AttendanceButton");
                Play.Until(() => Play.ServerSaid("QA_GuildAttendance: Hero1 attends Dragons (1 today)") && "1" == field.GuildAttendance.Control.TodayAttendanceCount.Label.text, "the attendance counted");

                Assert.False(field.GuildAttendance.Control.GetRewardButton.IsActive);

                Play.Tap("GetRewardButton");
                Play.Until(() => LastMessage(field) == "You did not attend the guild yesterday.", "the no attendance message");
                Play.Wait(30);
                Assert.DoesNotContain(Play.ServerLines, line => line.Contains("QA_GetAttendanceReward: "));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The search's new tab, tapped within a second of the window's search, only asks the
        // player to wait and sends nothing; tapped later it lists the newest guilds first.
        [Fact]
        public void TheNewTabListsTheNewestGuildsFirst()
        {
            Isolated.Run(typeof(GuildAttendanceAndSearchTests), nameof(SearchNew));
        }

        private static void SearchNew()
        {
            Play.Start(true, Contents);
            try
            {
                Play.EnterField("Hero1");
                MakeGuild("Hero2", "Wolves");
                MakeGuild("Hero3", "Bears");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("GuildMenu/Button");
                Play.Until(() => null != field.GuildMenu && null != field.GuildMenu.Control && field.GuildMenu.Control.SearchGroup.gameObject.activeSelf, "the guild window's search");
                var search = field.GuildMenu.Control.SearchGroup;

                Play.Tap("SearchGroup/Reform_SortTab/New");
                Play.Until(() => LastMessage(field) == "Wait a moment before searching again.", "the wait message");
                Assert.DoesNotContain(Play.ServerLines, line => line.Contains("QA_SearchNew: "));

                // The second is the clock's (Unity's realtime).
                System.Threading.Thread.Sleep(1100);
                Play.Tap("SearchGroup/Reform_SortTab/New");
                Play.Until(() => Play.ServerSaid("QA_SearchNew: Hero1 finds 2 guild(s) newest first: Bears, Wolves"), "the newest guilds");
                Play.Until(() => 2 == search.SearchList.ListItem.Count
                    && "Bears" == (search.SearchList.ListItem[0].Item as NGameObject.NControl.NGuildMenu.SearchListItem).NameText.Label.text, "the newest listed first");
                Assert.Equal("Wolves", (search.SearchList.ListItem[1].Item as NGameObject.NControl.NGuildMenu.SearchListItem).NameText.Label.text);
                Assert.Equal(NGameObject.NControl.NGuildMenu.SearchGroup.EReformSortType.New, search.ReformsortType);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
