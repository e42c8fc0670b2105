using System.Diagnostics;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class DojoRunTests
    {
        private static NGameObject.NObject.Field Field()
        {
            return NGameObject.NObject.Static.Instance.Field;
        }

        // In a dojo run a potion from the quick slot starts the mode's potion cool time on the potion
        // slots; when the run's minute is over its result popup shows the time and the run's rank in
        // the week's ranking, and its confirm leaves the dojo for Field01.
        [Fact]
        public void TheDojoRunsPotionCoolTimeAndTimeOver()
        {
            Isolated.Run(typeof(DojoRunTests), nameof(Run));
        }

        private static void Run()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                var slot = Field().MainInterface.Control.ControlContainer.HPPotionSlot;
                Play.OpenConsole();
                Play.Command("Inventory Item 23110 5");
                Play.CloseConsole();
                Play.Tap("HPPotionSlot/InActiveButton");
                Play.Until(() => null != GameObject.Find("shortcutsregistpopup(Clone)/SelectList/DraggablePanel/item index:0"), "the potion list");
                Play.Tap("shortcutsregistpopup(Clone)/SelectList/DraggablePanel/item index:0");
                Play.Until(() => slot.ActiveSet.activeInHierarchy, "the potion on slot 0");

                Play.OpenQuickContents();
                Play.Tap("MulungDojoSlot/Button");
                Play.Until(() => null != Field().MulungDojo && null != Field().MulungDojo.Control, "the dojo's lobby");
                Play.Tap("mulungdojo(Clone)/StartButton");
                Play.Until(() => null != Field().MulungDojoPanel?.Control && Field().MainInterface.Control.MulungDojoTimer.IsOpen(), "the dojo's run");
                // The server stamps the cool time's start on its clock after the tap, and the slots
                // fill by the clock over its ten seconds: off empty in a while, and no fuller than the
                // time since the tap.
                Stopwatch clock = Stopwatch.StartNew();
                Play.Tap("HPPotionSlot/ActiveButton");
                Play.Until(() => Field().MulungDojoPanel.Control.endTime > Field().MulungDojoPanel.Control.startTime, "the potion cool time");
                Assert.Equal(10, (Field().MulungDojoPanel.Control.endTime - Field().MulungDojoPanel.Control.startTime).TotalSeconds);
                Play.Until(() => slot.CoolTime.Slider.Slider.value >= 0.01f, "the cool time filling");
                Assert.InRange(slot.CoolTime.Slider.Slider.value, 0.01f, Mathf.Min(0.99f, (float)clock.Elapsed.TotalSeconds / 10f + 0.01f));

                Play.Until(() => null != Field().MulungDojoResultPopup?.Control && Field().MulungDojoResultPopup.Control.ConfirmButton.gameObject.activeSelf, "the run's result", 200000);
                Assert.True(Play.ServerSaid("Hero1's mulung dojo time is over: 60s, floor 0, rank 3"));
                Assert.False(Field().MainInterface.Control.MulungDojoTimer.IsOpen());
                Assert.Equal("01:00", Field().MulungDojoResultPopup.Control.ClearTime.Label.text);
                Assert.Equal("3", Field().MulungDojoResultPopup.Control.MyRank.Label.text);
                Play.Tap("mulungdojoresultpopup(Clone)/ConfirmButton");
                Play.Until(() => "Field01" == Field().World.Flyweight?.Code && null == Field().MulungDojoPanel, "the field again");
                Assert.Null(Field().MulungDojoResultPopup);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
