/*
 * Runs the banquet flow across a channel move. A guild made by GuildReformTests.CreateGuild opens
 * a banquet from the guild window. The player then changes channel, moves to the agit and feasts
 * at the banquet NPC while the main interface's banquet timer is read. A second feast at the same
 * banquet is then checked for refusal.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ItemGuildPushTests
    {
        // A feast at the guild's banquet gives the banquet the config's BanquetRewardGuildExp, whose
        // total the agit's banquet timer shows (SN_GuildBanquetExp); a refused second feast adds none.
        [Fact]
        public void AFeastShowsTheBanquetsExpOnTheTimer()
        {
            Isolated.Run(typeof(ItemGuildPushTests), nameof(FeastExp));
        }

        private static void FeastExp()
        {
            Play.Start(true, "--contents GuildReform");
            try
            {
                // The cash command is handed to CreateGuild, and the field it returns is the one
                // the banquet popup opens on.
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
                // Read again after the channel move, because the popups awaited below belong to
                // the new field and the old reference wouldn't see them.
                field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("GuildMenu/Button");
                Play.Until(() => null != UnityEngine.GameObject.Find("Reform_StrongHoldButton"), "the guild window");
                Play.Tap("Reform_StrongHoldButton");
                Play.Until(() => null != field.GuildSimplePopup && null != field.GuildSimplePopup.Control, "the question");
                Play.Tap("MoveAgit/BtnConfirm");
                // Both the PC's enter action and the banquet NPC in the scene are needed before
                // the NPC can be tapped.
                Play.Until(() => field.PC.ActionNew.IsEnter && null != UnityEngine.GameObject.Find("Npc_Banquet"), "the agit entered");
                var timer = field.MainInterface.Control.GuildBanquetTimer;
                Assert.True(timer.IsOpen());
                // The total starts at 0, so the later 100 is wholly this one feast's.
                Assert.Equal("0", timer.TotalExpedition.Label.text);
                Play.Tap("Npc_Banquet");
                Play.Until(() => "100" == timer.TotalExpedition.Label.text, "the banquet's exp on the timer");
                Assert.True(Play.ServerSaid("banquet exp +100, 100"));
                Play.Tap("Npc_Banquet");
                Play.Until(() => Play.ServerSaid("QA_BanquetEnter: refused, Hero1 has feasted at this banquet"), "the second feast refused");
                // The wait gives a stray exp update time to arrive, so an unchanged 100 shows that
                // the refused feast added nothing.
                Play.Wait(10);
                Assert.Equal("100", timer.TotalExpedition.Label.text);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
