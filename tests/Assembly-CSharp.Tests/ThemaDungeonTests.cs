using System.Linq;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class ThemaDungeonTests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        private static void OpenDojo()
        {
            Play.OpenQuickContents();
            Play.Tap("MulungDojoSlot/Button");
            Play.Until(() => null != Field().MulungDojo && null != Field().MulungDojo.Control, "the dojo's lobby");
        }

        // The menu's quick contents open the mulung dojo's lobby with the day's ticket; its start
        // takes the player into the dojo's world with the run's panel, whose exit brings it back to
        // the field. The day's ticket spent, the start opens the ticket lack popup and asks nothing;
        // its confirm opens the crystal charge popup.
        [Fact]
        public void DojoIsEnteredForATicketAndLeft()
        {
            Isolated.Run(typeof(ThemaDungeonTests), nameof(Dojo));
        }

        private static void Dojo()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                OpenDojo();
                Assert.Equal("1", Field().MulungDojo.Control.TicketCount.Label.text);
                Play.Tap("mulungdojo(Clone)/StartButton");
                Play.Until(() => "MulungDojo01" == Field().World.Flyweight?.Code && null != Field().MulungDojoPanel, "the dojo's world");
                Assert.True(Play.ServerSaid("QA_MulungDojoStart: Hero1 enters MulungDojo 25101 (world 25101), 0 ticket(s) left"));

                Play.Tap("mulungdojopanel(Clone)/ExitButton");
                Play.Tap("mulungdojoexitpopup(Clone)/BtnConfirm");
                Play.Until(() => "Field01" == Field().World.Flyweight?.Code && null == Field().MulungDojoPanel, "the field again");

                Play.Wait(60);
                OpenDojo();
                Play.Tap("mulungdojo(Clone)/StartButton");
                Play.Until(() => null != Field().MulungDojoTicketLackPopup, "the ticket lack popup");
                Play.Wait(30);
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_MulungDojoStart")));
                Play.Tap("mulungdojoticketlackpopup(Clone)/BtnConfirm");
                Play.Until(() => null != NGameObject.NObject.NStatic.Static.Instance.CristalCharge && null == Field().MulungDojoTicketLackPopup, "the crystal charge popup");
            }
            finally
            {
                Play.Stop();
            }
        }

        private static void OpenDaily()
        {
            Play.OpenQuickContents();
            Play.Tap("DailyDungeonSlot/Button");
            Play.Until(() => null != Field().DailyDungeon && 2 == Field().DailyDungeon.ListItemTree.Count, "the daily dungeon's bosses");
            Play.Wait(30);
        }

        // The quick contents' daily dungeon lists the bosses with the day's ticket and focuses the
        // first; a boss whose modes are all above the player's level turns the start off. The first
        // boss again, the start takes the player into its world with the run's panel and timer,
        // whose exit brings it back.
        // With the ticket spent the server refuses the start and the window stays.
        [Fact]
        public void DailyDungeonIsEnteredForATicketAndLeft()
        {
            Isolated.Run(typeof(ThemaDungeonTests), nameof(Daily));
        }

        private static void Daily()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                OpenDaily();
                var control = Field().DailyDungeon.Control;
                Assert.Equal("1", control.TicketCount.Label.text);
                Assert.Equal("King Slime", control.BossName.Label.text);
                UnityEngine.Input.Tap(Field().DailyDungeon.ListItemTree.Values.ElementAt(1).Button.gameObject, 0);
                Play.Wait(2);
                Assert.Equal("King Slime", control.BossName.Label.text);
                Assert.Equal("1 ~ 10", control.RecommendLevel.Label.text);
                Assert.False(control.StartButton.IsActive);
                UnityEngine.Input.Tap(Field().DailyDungeon.ListItemTree.Values.ElementAt(0).Button.gameObject, 0);
                Play.Wait(2);

                Play.Tap("dailydungeon(Clone)/StartButton");
                Play.Until(() => "DailyDungeon01" == Field().World.Flyweight?.Code && null != Field().DailyDungeonPanel, "the boss's world");
                // The run's start (SN_Start) is a notice of its own, which may come after the world.
                Play.Until(() => Logic.Static.Entity.User.ThemaDungeon.DailyDungeon.ActiveTimer, "the run's timer");
                Play.Tap("dailydungeonpanel(Clone)/ExitButton");
                Play.Tap("dailydungeonpanel(Clone)/ExitPopupConfirmButton");
                Play.Until(() => "Field01" == Field().World.Flyweight?.Code && null == Field().DailyDungeonPanel, "the field again");

                Play.Wait(60);
                OpenDaily();
                Play.Tap("dailydungeon(Clone)/StartButton");
                Play.Until(() => Play.ServerSaid("QA_DailyDungeonStart: refused, Hero1 has no DailyDungeon ticket left"), "the refusal");
                Play.Wait(30);
                Assert.NotNull(Field().DailyDungeon);
                Assert.Equal("Field01", Field().World.Flyweight.Code);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
