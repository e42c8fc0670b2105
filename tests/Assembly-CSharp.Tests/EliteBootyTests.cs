/*
 * Checks the elite lobby's booty popup through the screens: the field is entered, the lobby opened
 * from the quick contents, and the popup's rows and chances read. A second press of the booty
 * button is then checked to keep the same popup and its two rows, and the close button must clear
 * the field's reference to it.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class EliteBootyTests
    {
        // The elite lobby's booty button lists the chosen dungeon's reward items with their chance
        // in its reward set; a second press opens no second list, and its close button closes it.
        [Fact]
        public void TheBootyListShowsTheDungeonsRewardsByChance()
        {
            Isolated.Run(typeof(EliteBootyTests), nameof(Booty));
        }

        private static void Booty()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.OpenQuickContents();
                Play.Tap("EliteDungeonSlot/Button");
                // The lobby is ready only once both dungeons are listed; tapping the booty button
                // earlier could find no lobby to press it in.
                Play.Until(() => null != field.EliteDungeon && null != field.EliteDungeon.Control && 2 == field.EliteDungeon.Control.DungeonList.ListItem.Count, "the elite lobby");

                Play.Tap("elitedungeon(Clone)/BtnBooty");
                Play.Until(() => null != field.EliteDungeonBootyPopup && null != field.EliteDungeonBootyPopup.Control, "the booty list");
                var popup = field.EliteDungeonBootyPopup;
                var list = popup.Control.BootyList;
                Assert.Equal(2, list.ListItem.Count);
                var shells = (NGameObject.NControl.NEliteDungeonBootyPopup.EliteBootyItem)list.ListItem[0].Item;
                var potions = (NGameObject.NControl.NEliteDungeonBootyPopup.EliteBootyItem)list.ListItem[1].Item;
                // Each booty item shows its chance on the first row of its set: 40% for the first
                // item and 60% for the second.
                Assert.Equal("40%", shells.SetList[0].TextProbability.Label.text);
                Assert.Equal("60%", potions.SetList[0].TextProbability.Label.text);
                // Different names show the two rows hold different reward items and not one item
                // twice.
                Assert.NotEqual(shells.SetList[0].TextItemName.Label.text, potions.SetList[0].TextItemName.Label.text);

                Play.Tap("elitedungeon(Clone)/BtnBooty");
                // Assert.Same proves the second press did not replace the popup object, and the
                // unchanged count of two shows no rows were added to it.
                Assert.Same(popup, field.EliteDungeonBootyPopup);
                Assert.Equal(2, list.ListItem.Count);

                Play.Tap("elitedungeonbootypopup(Clone)/BtnClose");
                // The reference is checked right after the tap, with no wait, so closing must
                // clear it at once.
                Assert.Null(field.EliteDungeonBootyPopup);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
