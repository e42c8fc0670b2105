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
            Play.Tap("MenuButton");
            Play.Tap("QuickContent/Button");
            Play.Until(() => null != Field().QuickContentsPopup && null != Field().QuickContentsPopup.Control, "the quick contents");
            Play.Tap("MulungDojoSlot/Button");
            Play.Until(() => null != Field().MulungDojo && null != Field().MulungDojo.Control, "the dojo's lobby");
        }

        // The menu's quick contents open the mulung dojo's lobby with the day's ticket; its start
        // takes the player into the dojo's world with the run's panel, whose exit brings it back to
        // the field. The day's ticket spent, the start opens the ticket lack popup and asks nothing.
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
                Assert.True(Play.ServerSaid("QA_MulungDojoStart: Hero1 enters mulung dojo 25101 (world 25101), 0 ticket(s) left"));

                Play.Tap("mulungdojopanel(Clone)/ExitButton");
                Play.Tap("mulungdojoexitpopup(Clone)/BtnConfirm");
                Play.Until(() => "Field01" == Field().World.Flyweight?.Code && null == Field().MulungDojoPanel, "the field again");

                Play.Wait(60);
                OpenDojo();
                Play.Tap("mulungdojo(Clone)/StartButton");
                Play.Until(() => null != Field().MulungDojoTicketLackPopup, "the ticket lack popup");
                Play.Wait(30);
                Assert.Equal(1, Play.ServerLines.Count(line => line.Contains("QA_MulungDojoStart")));
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
