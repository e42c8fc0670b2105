/*
 * Opens the road map and splits its route rows into the first row with a dummy flyweight and the
 * first row without one. Tapping the first selects it alone and focuses its dummy. Tapping the
 * second leaves no row selected.
 */
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class RoadMapRowTests
    {
        // The road map's route list of the player's world: a tap on a row of a dummy (an NPC)
        // selects that row alone and focuses its dummy; a monster's row (no dummy) deselects all.
        [Fact]
        public void ARoadMapRowTapSelectsItsDummy()
        {
            Isolated.Run(typeof(RoadMapRowTests), nameof(SelectRouteRow));
        }

        private static void SelectRouteRow()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("MapButton");
                // Rows are read only once the map's control exists and its route list is not
                // empty.
                Play.Until(() => null != field.FieldMap && null != field.FieldMap.Control && 0 < field.FieldMap.Control.NavigationList.Count, "the road map's route list");

                NGameObject.NControl.NFieldMap.NavigationListItem npcRow = null, monsterRow = null;
                foreach (UIBase.NComponent.NList.ListItem listItem in field.FieldMap.Control.NavigationList.ListItem)
                {
                    var row = listItem.Item.GetComponent<NGameObject.NControl.NFieldMap.NavigationListItem>();
                    // Each kind keeps only its first match. A later row of a kind already found is
                    // skipped.
                    if (null != row.DummyFlyweight && null == npcRow)
                        npcRow = row;
                    else if (null == row.DummyFlyweight && null == monsterRow)
                        monsterRow = row;
                }
                Assert.NotNull(npcRow);
                // Both kinds must be present in the player's world, or the taps below cannot run.
                Assert.NotNull(monsterRow);

                UnityEngine.Input.Tap(npcRow.SelectButton.gameObject);
                // Five frames let the tap's selection and focus take effect before they are read.
                Play.Wait(5);
                Assert.Same(npcRow.DummyFlyweight, field.FieldMap.FocusDummy);
                Assert.True(npcRow.SelectSet.activeSelf);

                UnityEngine.Input.Tap(monsterRow.SelectButton.gameObject);
                Play.Wait(5);
                Assert.False(npcRow.SelectSet.activeSelf);
                Assert.False(monsterRow.SelectSet.activeSelf);
            }
            finally
            {
                Play.Stop();
            }
        }
    }
}
