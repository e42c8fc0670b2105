/*
 * Checks how a guild buff reaches members. In one scenario, Hero2's client uses raw packets to get
 * money and cash, create the guild, set its condition, and learn and use a buff. Hero1 must then
 * enter the field without that buff until it joins the guild and enters again through the lobby.
 * In the other scenario, Hero1 creates its own guild, learns the experience buff through the UI
 * and uses it, and the stat window's experience gain goes from 0% to 10%. EnterAgain and
 * GainOnTheStatWindow are shared UI round trips that return what the checks need.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    // The guild buff of a member who enters the field after its use.
    public class GuildBuffJoinTests
    {
        /// <summary>
        /// Passed to Play.Start by both scenarios.
        /// </summary>
        private const string Contents = "--contents GuildReform,GuildSearchReform";

        // Another player's guild uses its buff: the player in no guild enters the field again with
        // none; once it has joined that guild, its next way into the field (from the lobby) carries
        // the buff, which the buff panel shows.
        [Fact]
        public void AMemberEnteringTheFieldAfterTheUseHasTheGuildBuff()
        {
            Isolated.Run(typeof(GuildBuffJoinTests), nameof(EnterAfterTheUse));
        }

        private static void EnterAfterTheUse()
        {
            Play.Start(true, Contents);
            try
            {
                Play.EnterField("Hero1");
                var leader = PartyTests.Second.Enter("Hero2");
                // Each develop command is sent as Hero2 and its reply awaited before the next, so
                // both have been handled before the guild is created.
                foreach (string line in new[] { "Inventory Money 30000", "Inventory Cash 1000" })
                {
                    var command = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Develop.QA_Command);
                    command.Write(line);
                    leader.Send(command);
                    leader.Expect(Logic.NProtocol.NCode.Game.Develop.QA_Command);
                }
                var create = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_Create);
                create.Write("Dragons");
                leader.Send(create);
                // The join notice to Hero2 shows the guild exists before its settings change; the
                // two condition values are written as they stand.
                leader.Expect(Logic.NProtocol.NCode.Game.Guild.SN_Join);
                var condition = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_ChangeCondition);
                condition.Write(0);
                condition.Write(1);
                leader.Send(condition);
                leader.Expect(Logic.NProtocol.NCode.Game.Guild.QA_ChangeCondition);
                var learn = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_LearnBuff);
                // Buff 31101 is learnt and then used by the same number; the cooltime notice
                // confirms the use reached the server.
                learn.Write(true);
                learn.Write(31101);
                leader.Send(learn);
                leader.Expect(Logic.NProtocol.NCode.Game.Guild.QA_LearnBuff);
                var use = new Swift.Infra.Network.Packet.Writer(Logic.NProtocol.NCode.Game.Guild.QA_UseBuff);
                use.Write(31101);
                leader.Send(use);
                leader.Expect(Logic.NProtocol.NCode.Game.Guild.SN_GuildBuffCoolTime);
                Assert.True(Play.ServerSaid("QA_UseBuff: Hero2 uses guild buff GuildBuffExp1 of Dragons, 1 use(s) today"));

                // Hero1, in no guild, goes to the lobby and enters again: the server must not log
                // the buff join line, and Hero1 must have no buffs.
                NGameObject.NObject.Field field = EnterAgain();
                Assert.False(Play.ServerSaid("Hero1 joins the field with guild buff"));
                Assert.Empty(field.PC.BuffManager.BuffList);

                Play.Tap("GuildMenu/Button");
                Play.Until(() => null != UnityEngine.GameObject.Find("Item(Clone)/JoinButton"), "the guild's join button");
                // The join button is tapped by path, so the first row found with it is the one
                // joined.
                Play.Tap("Item(Clone)/JoinButton");
                Play.Until(() => null != field.GuildSearchPopup && null != field.GuildSearchPopup.Control, "the join popup");
                Play.Tap("guildsearchpopup(Clone)/JoinGroup/FirstJoinOkButton");
                Play.Until(() => Play.ServerSaid("QA_NotRestrictJoin: Hero1 joins Dragons at once"), "the guild joined");
                // Escape closes what the join left open, so EnterAgain's own Escape brings up the
                // exit popup.
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Wait(10);
                field = EnterAgain();
                // The expected text stops at its opening parenthesis, leaving what follows
                // unchecked.
                Assert.True(Play.ServerSaid("Hero1 joins the field with guild buff GuildExp1 ("));
                var buffs = field.PC.BuffManager.BuffList;
                // The buff list is waited on, as it may fill after the field counts as entered.
                Play.Until(() => 1 == buffs.Count, "the guild buff");
                Assert.Equal("GuildExp1", buffs[0].Flyweight.Code);

                Play.Tap("BuffPanel/ToggleButton");
                var panel = field.MainInterface.Control.BuffPanel;
                Play.Until(() => panel.Panel.activeSelf, "the buff panel");
                // The panel's first slot must hold the very same buff object.
                Assert.Same(buffs[0], panel.SlotList[0].Buff);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The experience buff's question tells its rise, and its use raises the member's
        // experience gain on the stat window, none before.
        [Fact]
        public void AGuildBuffRaisesTheMembersExperienceGain()
        {
            Isolated.Run(typeof(GuildBuffJoinTests), nameof(RaiseExperience));
        }

        private static void RaiseExperience()
        {
            Play.Start(true, Contents);
            try
            {
                // The extra cash command is handed to CreateGuild.
                NGameObject.NObject.Field field = GuildReformTests.CreateGuild("Inventory Cash 1000");
                var info = field.GuildMenu.Control.InfoGroup;
                Play.Tap("InfoGroup/Tab/ReformSkill");
                Play.Until(() => info.GuildBuff.activeSelf && info.BuyBuff.gameObject.activeSelf, "the skill tab");
                Play.Tap("InfoGroup/BuyBuff");
                Play.Until(() => null != field.GuildSimplePopup && null != field.GuildSimplePopup.Control, "the question");
                // The question shows the buff's rise with its colour tag, and the text must match
                // exactly.
                Assert.Equal("[888888]Experience % +10", field.GuildSimplePopup.Control.BuyBuffSkill.TextAbility.Label.text);
                Play.Tap("BuyBuffSkill/BtnConfirm");
                // Learning is complete once the use button appears.
                Play.Until(() => info.UseBuffButton.gameObject.activeSelf, "the buff learnt");
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Until(() => null == field.GuildMenu, "the guild window closed");
                // Learning alone gives no gain.
                Assert.Equal("0%", GainOnTheStatWindow(field));

                Play.Tap("GuildMenu/Button");
                Play.Until(() => null != field.GuildMenu && null != field.GuildMenu.Control && field.GuildMenu.Control.InfoGroup.gameObject.activeSelf, "the guild window");
                // The InfoGroup is read again, since the guild window was closed and opened anew.
                info = field.GuildMenu.Control.InfoGroup;
                Play.Tap("InfoGroup/Tab/ReformSkill");
                Play.Until(() => info.UseBuffButton.gameObject.activeSelf, "the use button");
                Play.Tap("InfoGroup/UseBuffButton");
                Play.Until(() => 1 == field.PC.BuffManager.BuffList.Count, "the buff cast");
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Until(() => null == field.GuildMenu, "the guild window closed");
                // Using the buff raises the gain to 10%, the rise the question showed.
                Assert.Equal("10%", GainOnTheStatWindow(field));
            }
            finally
            {
                Play.Stop();
            }
        }

        // The bag's stat button, the stat window's experience gain, and the back key twice.
        private static string GainOnTheStatWindow(NGameObject.NObject.Field field)
        {
            // The gain is read from the first stat row's experience label, then both windows are
            // closed, each awaited until gone, so the caller is back in the field.
            Play.OpenBag();
            Play.Tap("suit/SwapButton");
            Play.Until(() => null != field.Stat && null != field.Stat.Control, "the stat window");
            var row = field.Stat.Control.StatList.ListItem[0].Item as NGameObject.NControl.NStat.StatListItem;
            string gain = row.GainType.Experience.Label.text;
            Play.Key(UnityEngine.KeyCode.Escape);
            Play.Until(() => null == field.Stat, "the stat window closed");
            Play.Key(UnityEngine.KeyCode.Escape);
            Play.Until(() => null == field.Bag, "the bag closed");
            return gain;
        }

        // The exit popup's select button back to the lobby, then its start button into the field.
        private static NGameObject.NObject.Field EnterAgain()
        {
            // Keeps the current field so the wait can tell the new one from it.
            NGameObject.NObject.Field old = NGameObject.NObject.Static.Instance.Field;
            Play.Key(UnityEngine.KeyCode.Escape);
            Play.Until(() => null != UnityEngine.GameObject.Find("exitpopup(Clone)/SelectButton"), "the exit popup");
            Play.Tap("exitpopup(Clone)/SelectButton");
            Play.Until(() => null != UnityEngine.GameObject.Find("StartGameButton"), "the lobby");
            Play.Tap("StartGameButton");
            // The field counts as entered only when it is a new object with its PC and the user
            // entity is synced.
            Play.Until(() => null != NGameObject.NObject.Static.Instance.Field && old != NGameObject.NObject.Static.Instance.Field && null != NGameObject.NObject.Static.Instance.Field.PC && Logic.Static.Entity.User.Sync, "the field again");
            return NGameObject.NObject.Static.Instance.Field;
        }
    }
}
