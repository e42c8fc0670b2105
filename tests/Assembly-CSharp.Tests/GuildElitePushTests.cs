/*
 * Plays a full client session against the server to check that feasting at a guild banquet credits
 * the guild's points exactly once. A banquet is opened through the reform's party popup, and the
 * windows are closed. A channel move makes the client hold the banquet, and then the player enters
 * the agit and taps the banquet NPC twice. After each tap the client's guildPoint and the server's
 * logged lines are checked.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class GuildElitePushTests
    {
        // A member's feast at its guild's banquet gives the guild the config's BanquetRewardGuildPoint:
        // the playing members' guild takes the new point from the push; a second feast gives none.
        [Fact]
        public void AFeastGivesTheGuildItsPoint()
        {
            Isolated.Run(typeof(GuildElitePushTests), nameof(FeastPoint));
        }

        private static void FeastPoint()
        {
            Play.Start(true, "--contents GuildReform");
            // The finally block stops the session even when an assertion or a Play.Until wait
            // throws, so the next isolated run starts clean.
            try
            {
                NGameObject.NObject.Field field = GuildReformTests.CreateGuild("Inventory Cash 1000");
                Play.Tap("Reform_PartyButton");
                Play.Until(() => null != field.GuildBanquetPopup && null != field.GuildBanquetPopup.Control, "the banquet popup");
                Play.Tap("OpenBanquet");
                Play.Wait(30);
                Play.Tap("BanquetStart/BtnConfirm");
                Play.Until(() => Play.ServerSaid("QA_BanquetCreate: Hero1 opens a banquet of Dragons until"), "the banquet opened");
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Until(() => null == field.GuildBanquetPopup, "the banquet popup closed");
                Play.Key(UnityEngine.KeyCode.Escape);
                Play.Until(() => null == field.GuildMenu, "the guild window closed");
                Play.MoveChannel();
                // The channel move rebuilds the field, so the old reference would point at the
                // left field and the waits below would never see the new windows.
                field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("GuildMenu/Button");
                Play.Until(() => null != UnityEngine.GameObject.Find("Reform_StrongHoldButton"), "the guild window");
                Play.Tap("Reform_StrongHoldButton");
                Play.Until(() => null != field.GuildSimplePopup && null != field.GuildSimplePopup.Control, "the question");
                Play.Tap("MoveAgit/BtnConfirm");
                Play.Until(() => field.PC.ActionNew.IsEnter && null != UnityEngine.GameObject.Find("Npc_Banquet"), "the agit entered");
                // The guild starts at zero, so the 20 reached below can only come from this one
                // feast.
                Assert.Equal(0, Logic.Static.Entity.User.Property.Guilder.Guild.guildPoint);
                Play.Tap("Npc_Banquet");
                Play.Until(() => 20 == Logic.Static.Entity.User.Property.Guilder.Guild.guildPoint, "the guild's point");
                Assert.True(Play.ServerSaid("guild point +20, 20"));
                // The second tap must be refused, and the point stays at 20 rather than rising to
                // 40.
                Play.Tap("Npc_Banquet");
                Play.Until(() => Play.ServerSaid("QA_BanquetEnter: refused, Hero1 has feasted at this banquet"), "the second feast refused");
                Assert.Equal(20, Logic.Static.Entity.User.Property.Guilder.Guild.guildPoint);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
