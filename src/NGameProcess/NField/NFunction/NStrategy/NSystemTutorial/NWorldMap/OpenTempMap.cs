/*
 * A tutorial step that opens the road map for a world code given in args. Unlike ChangeRoadTab, it
 * does not close the world map first. It selects the Detail tab, fills it with the world's info
 * and shows point name tags. It then applies the font to the world map control, so both map
 * controls must be loaded.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap
{

    //----------------------------------------------------------------------------------------
    public class OpenTempMap : IStrategy, Swift.Infra.NFlyweight.IStrategy
    //----------------------------------------------------------------------------------------
    {
        public string Type
        {
            get
            {
                return "WorldMap_OpenTempMap";
            }
        }
        public void Execute(string args)
        {
            NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
            if (null == scene.FieldMap || null == scene.FieldMap.Control || null == scene.WorldMap || null == scene.WorldMap.Control)
            {
                return;
            }

            // An unknown world code ends the step without touching either map.
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchCode(args);
            if (null == world)
            {
                return;
            }

            RoadMap.Open(world.WorldGroup, world);
            RoadMap.ChangeTab(NGameObject.NObject.NField.NControl.FieldMap.ETab.Detail);
            RoadMap.UpdateInfo(NGameObject.NObject.NField.NControl.FieldMap.ETab.Detail, world);
            RoadMap.SetPointNameTag(true);
            // The world map control is taken here for the font call and stays open beside the road
            // map.
            NGameObject.NControl.WorldMap worldMap = scene.WorldMap.Control;
            NGameProcess.NField.NHandler.NControl.Common.SetFont(worldMap);
        }
    }
}
