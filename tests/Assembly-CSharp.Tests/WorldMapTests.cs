using Xunit;

namespace AssemblyCSharp.Tests
{
    public class WorldMapTests
    {
        // The main interface's map button opens the road map of the world group: the player's own
        // world offers no move, Field02's point offers it, and the move popup's move starts the
        // navigation towards Field02's portal, which ends once the player has warped there.
        [Fact]
        public void TheMapGuidesThePlayerToAnotherWorld()
        {
            Isolated.Run(typeof(WorldMapTests), nameof(GuideToField02));
        }

        private static void GuideToField02()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // The character joins under auto play (taken again once it stands in the world),
                // which the way's guide refuses; a step ends it.
                Play.Until(() => Play.ServerSaid("Hero1 starts auto play"), "the auto play taken again");
                Play.Tap("RightButton", 2);
                Play.Until(() => !Logic.Static.Entity.User.Property.Control.Enable, "the auto play's end");
                Play.Tap("MapButton");
                Play.Until(() => null != field.FieldMap && null != field.FieldMap.Control && 2 == field.FieldMap.PointTree.Count, "the road map open");

                TapPoint(field, "Field01");
                Assert.False(field.FieldMap.Control.AutoMoveButton.gameObject.activeSelf);

                TapPoint(field, "Field02");
                Assert.True(field.FieldMap.Control.AutoMoveButton.gameObject.activeSelf);
                Play.Tap("AutoMoveButton");
                Play.Until(() => null != field.MapSetPopup && null != field.MapSetPopup.Control, "the move popup");
                Play.Tap("ManuallyMoveSet/MoveButton");
                Play.Wait(5);
                Assert.True(field.Navigation.Active);
                Assert.Equal("Field02", field.Navigation.ToWorld.Code);
                Assert.Null(field.FieldMap);

                // The walk's pace is the clock's, so the button is held until the portal is reached, in
                // touches long enough to pass both snails within the unbeatable time after the first one's
                // strike, and short enough to stop in the portal (x 440 to 560).
                Play.Hold("RightButton", () => field.PC.ActionNew.Walker.Relative.x >= 460f, 200);
                Play.Wait(10);
                Play.Tap("UpButton");
                Play.Until(() => Play.ServerSaid("CN_Sync: Hero1 in world 2"), "the warp into the second world");
                Play.Until(() => "Field02" == NGameObject.NObject.Static.Instance.Field.World.Flyweight.Code, "the second world open");
                Play.Until(() => !NGameObject.NObject.Static.Instance.Field.Navigation.Active, "the navigation's arrival");
            }
            finally
            {
                Play.Stop();
            }
        }

        // The road map's world map button shows the world map of the group's set, whose point of
        // the group opens its road map again.
        [Fact]
        public void TheWorldMapLeadsBackToTheRoadMap()
        {
            Isolated.Run(typeof(WorldMapTests), nameof(WorldMapAndBack));
        }

        private static void WorldMapAndBack()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                Play.Tap("MapButton");
                Play.Until(() => null != field.WorldMap && null != field.WorldMap.Control && null != field.FieldMap.Control, "the maps loaded");
                UnityEngine.Input.Tap(field.FieldMap.Control.WorldMapButton.gameObject);
                Play.Wait(5);
                Assert.Equal("Set01", field.WorldMap.FocusWorldGroupSet.Code.Value);
                Assert.True(field.WorldMap.Control.gameObject.activeSelf);
                Assert.False(field.FieldMap.Control.gameObject.activeSelf);

                var group = Assert.Single(field.WorldMap.PointTree);
                Assert.Equal("Group01", group.Key.Code.Value);
                UnityEngine.Input.Tap(group.Value.PointObject.Button.gameObject);
                Play.Wait(5);
                Assert.True(field.FieldMap.Control.gameObject.activeSelf);
                Assert.False(field.WorldMap.Control.gameObject.activeSelf);
                Assert.Equal(2, field.FieldMap.PointTree.Count);
            }
            finally
            {
                Play.Stop();
            }
        }

        // The road map's points share one name: the one of the world named is touched.
        private static void TapPoint(NGameObject.NObject.Field field, string world)
        {
            foreach (var point in field.FieldMap.PointTree)
            {
                if (world == point.Key.Code)
                {
                    UnityEngine.Input.Tap(point.Value.PointObject.Button.gameObject);
                }
            }
            Play.Wait(5);
        }
    }
}
