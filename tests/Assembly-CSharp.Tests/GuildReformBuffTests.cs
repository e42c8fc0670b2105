/*
 * Checks two reform flows with the GuildReform and GuildSearchReform contents turned on: casting a
 * learnt guild buff on the player's own character, and joining a guild whose join type is open.
 * The buff test builds its guild through GuildReformTests.CreateGuild. The join test instead makes
 * a second client from PartyTests.Second the leader and drives it with raw packets.
 * ChangeCondition, OpenSearch and AskToJoin share the condition, search and join steps.
 */
using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The guild reform's buff cast on the members, and its instant join.
    public class GuildReformBuffTests
    {
        /// <summary>
        /// Play.Start takes this string to turn the reform contents on; GuildReformTests holds the
        /// same string, so the two must change together.
        /// </summary>
        private const string Contents = "--contents GuildReform,GuildSearchReform";

        // The learnt buff's use casts its battle buff (the GuildBuff row's Code) on the member in
        // the field for the row's time: the main interface's buff button counts it and the buff
        // panel shows it, with the time left.
        [Fact]
        public void AGuildBuffUsedShowsOnTheMember()
        {
            Isolated.Run(typeof(GuildReformBuffTests), nameof(UseBuff));
        }

        private static void UseBuff()
        {
            Play.Start(true, Contents);
            try
            {
                // The extra cash command tops up the cristals so the buff can be bought: the 300
                // held plus 1000 covers the 500 the buff costs.
                NGameObject.NObject.Field field = GuildReformTests.CreateGuild("Inventory Cash 1000");
                var info = field.GuildMenu.Control.InfoGroup;
                Play.Tap("InfoGroup/Tab/ReformSkill");
                Play.Until(() => info.GuildBuff.activeSelf && info.BuyBuff.gameObject.activeSelf, "the skill tab");
                Play.Tap("InfoGroup/BuyBuff");
                Play.Until(() => null != field.GuildSimplePopup && null != field.GuildSimplePopup.Control, "the question");
                Play.Tap("BuyBuffSkill/BtnConfirm");
                Play.Until(() => info.UseBuffButton.gameObject.activeSelf, "the buff learnt");
                var buffs = field.PC.BuffManager.BuffList;
                // No buff is on the character before the use, so the count of 1 below comes from
                // this cast alone.
                Assert.Empty(buffs);

                Play.Tap("InfoGroup/UseBuffButton");
                Play.Until(() => 1 == buffs.Count, "the buff cast");
                Assert.True(Play.ServerSaid("QA_UseBuff: Hero1 uses guild buff GuildBuffExp1 of Dragons, 1 use(s) today, buff GuildExp1 on Hero1 for 1800s"));
                var buff = buffs[0];
                Assert.Equal("GuildExp1", buff.Flyweight.Code);
                // The ticks span 1,800,000 for the 1800 s in the server line, so one tick here is
                // a millisecond.
                Assert.Equal(1800000UL, buff.LogicBuff.EndTick - buff.LogicBuff.StartTick);
                var menu = field.MainInterface.Control.MenuContainer;
                Assert.True(menu.BuffCountBoxObject.activeSelf);
                Assert.Equal("1", menu.TextBuffCount.Label.text);

                // Escape and a short wait come first, so the buff panel's toggle on the main
                // interface can be tapped.
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Wait(10);
                Play.Tap("BuffPanel/ToggleButton");
                var panel = field.MainInterface.Control.BuffPanel;
                Play.Until(() => panel.Panel.activeSelf, "the buff panel");
                Assert.Same(buff, panel.SlotList[0].Buff);
                // The slot shows 29m rather than 30m: time has passed since the 1800 s cast, so
                // fewer than 30 whole minutes are left.
                Assert.Equal("29m", panel.SlotList[0].Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }
    

        /// <summary>
        /// Sends the join condition from the leader's client, the join type and then the level,
        /// both as int and in that order. It then waits for the reply with the same code, so the
        /// next step sees the new condition.
        /// </summary>
        private static void ChangeCondition(PartyTests.Second leader, int joinType, int level)
        {
            var condition = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_ChangeCondition);
            condition.Write(joinType);
            condition.Write(level);
            leader.Send(condition);
            leader.Expect(Logic.NProtocol.NCode.Game.Guild.QA_ChangeCondition);
        }

        /// <summary>
        /// Opens the guild window and returns the row of the one recommended guild; the wait
        /// requires exactly one row, the guild the leader made.
        /// </summary>
        private static NGameObject.NControl.NGuildMenu.SearchListItem OpenSearch(NGameObject.NObject.Field field)
        {
            Play.Tap("GuildMenu/Button");
            Play.Until(() => null != field.GuildMenu && null != field.GuildMenu.Control && 1 == field.GuildMenu.Control.SearchGroup.SearchList.ListItem.Count, "the guild recommended");
            return field.GuildMenu.Control.SearchGroup.SearchList.ListItem[0].Item as NGameObject.NControl.NGuildMenu.SearchListItem;
        }

        private static void AskToJoin(NGameObject.NObject.Field field)
        {
            // The returned row is not needed here; OpenSearch only brings the list up so the join
            // button can be found by its path.
            OpenSearch(field);
            Play.Until(() => null != UnityEngine.GameObject.Find("Item(Clone)/JoinButton"), "its join button");
            Play.Tap("Item(Clone)/JoinButton");
            Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the join popup");
            Play.Tap("guildsearchpopup(Clone)/JoinGroup/FirstJoinOkButton");
        }

        // A guild that takes anyone (join type 0) from the level the leader set: a player below
        // it is offered no join button; from level 1 its join button joins the guild at once.
        [Fact]
        public void APlayerJoinsAGuildThatTakesAnyoneAtOnce()
        {
            Isolated.Run(typeof(GuildReformBuffTests), nameof(JoinAtOnce));
        }

        private static void JoinAtOnce()
        {
            Play.Start(true, Contents);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var leader = PartyTests.Second.Enter("Hero2");
                // The leader needs money for a reform guild, the same 30000 that CreateGuild
                // gives, before QA_Create; SN_Join confirms that the guild exists.
                var command = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Develop.QA_Command);
                command.Write("Inventory Money 30000");
                leader.Send(command);
                leader.Expect(Logic.NProtocol.NCode.Game.Develop.QA_Command);
                var create = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_Create);
                create.Write("Dragons");
                leader.Send(create);
                leader.Expect(Logic.NProtocol.NCode.Game.Guild.SN_Join);
                // The level is set to 2 first, above the joining character's level, so its row
                // must offer no join button.
                ChangeCondition(leader, 0, 2);

                var row = OpenSearch(field);
                Play.Until(() => row.ImpossibleButton.gameObject.activeSelf && !row.JoinButton.gameObject.activeSelf, "the join refused below the guild's level");
                Assert.Equal(0, row.SearchInfo.guildJoinType);

                // Lowered to level 1; the window is closed and opened again so the search list is
                // shown afresh under the new condition.
                ChangeCondition(leader, 0, 1);
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Until(() => null == field.GuildMenu, "the guild window closed");
                AskToJoin(field);
                var info = field.GuildMenu.Control.InfoGroup;
                Play.Until(() => info.gameObject.activeSelf && info.GuildName.Label.text == "Dragons", "the guild joined");
                Assert.True(Play.ServerSaid("QA_NotRestrictJoin: Hero1 joins Dragons at once, 2 member(s)"));
                // Assert.Single makes sure the join happened only once.
                Assert.Single(Play.ServerLines, line => line.Contains("QA_NotRestrictJoin: "));
                Assert.Equal(2, Logic.Static.Entity.User.Property.Guilder.Guild.GuilderTree.Count);
                // The leader's client is told of the new member.
                leader.Expect(Logic.NProtocol.NCode.Game.Guild.SN_Insert);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
