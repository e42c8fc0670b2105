/*
 * Raises the event ring through the event popup's ring tab. The popup is opened from the menu and
 * its third major tab is picked. For levels 1 to 3, the test waits until the event reports an
 * upgrade is possible, taps the upgrade button and waits for the item level to follow. After the
 * third level it checks the server's line and the bag, then taps once more to show the finished
 * event sends nothing.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class RingEventTests
    {
        // While the RingEvent row is on, the menu's event popup has the ring event's tab: its upgrade
        // button raises the bag's silver ring a level each time the server answers, up to the ring's
        // most stars, where the event is finished and the button sends nothing more.
        [Fact]
        public void TheRingEventRaisesTheRingUpToItsMostStars()
        {
            Isolated.Run(typeof(RingEventTests), nameof(RaiseTheRing));
        }

        private static void RaiseTheRing()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("MenuButton");
                // The menu is given 30 frames to open before its event button is tapped.
                Play.Wait(30);
                Play.Tap("Event/Button");
                // At least three major tabs must exist, because the ring event's tab is read at
                // index 2.
                Play.Until(() => null != field.CombinedDutyPopup && null != field.CombinedDutyPopup.Control && 3 <= field.CombinedDutyPopup.Control.CombinedDutyMajorTabList.ListItem.Count, "the event popup's tabs");
                UnityEngine.Input.Tap((field.CombinedDutyPopup.Control.CombinedDutyMajorTabList.ListItem[2].Item as NGameObject.NControl.NCombinedDuty.CombinedDutyMajorTabListItem).Button.gameObject);
                Play.Wait(2);
                var ring = field.CombinedDutyPopup.Control.Event.Ring;
                Assert.True(ring.gameObject.activeSelf);
                Assert.Equal(28700, field.DutyRing.ActiveRing.Index.Value);

                for (int level = 1; level <= 3; level++)
                {
                    Play.Until(() => NGameProcess.NField.NFunction.RingEvent.RingEventState.PossibleUpgrade == NGameProcess.NField.NFunction.RingEvent.GetRingEventState(), "the upgrade ready");
                    Play.Tap("Ring/UpgradeButton");
                    Play.Until(() => level == NGameProcess.NField.NFunction.RingEvent.GetEventItemLevel(), "the ring raised");
                    // Example: at level 2 the current level label reads +2. At level 3 the
                    // upgrades are finished, and the end label reads +3 instead.
                    Assert.Equal("+" + level, (level < 3 ? ring.CurrentRingLevel : ring.EndUpgradeRingLevel).Label.text);
                }
                Assert.True(Play.ServerSaid("QA_RingEventUpgrade: Hero1 raises ring 23104 to level 3 of 3, FinishedUpgrade"));
                // The bag holds item 23104 with an Equip count of 3, matching the level the server
                // reported.
                Assert.Contains(Logic.Static.Entity.User.Bag.ItemTree.Values, item => 23104 == item.Base.Flyweight.Index && 3 == item.Equip.Count);

                Play.Tap("Ring/UpgradeButton");
                Play.Wait(30);
                Assert.Equal(NGameProcess.NField.NFunction.RingEvent.RingEventState.FinishedUpgrade, NGameProcess.NField.NFunction.RingEvent.GetRingEventState());
                // Exactly three upgrade lines mean the fourth tap, made after the finish, reached
                // no server.
                Assert.Equal(3, Play.ServerLines.FindAll(line => line.Contains("QA_RingEventUpgrade")).Count);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
