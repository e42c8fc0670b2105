/*
 * A tutorial step that swaps the world map for the road map of one world. args is a world code.
 * The world map is closed, then the road map opens on that world's group with the world focused.
 * The Detail tab is selected and filled with the world's info, and point name tags are shown. All
 * of this requires both the FieldMap and WorldMap controls to be loaded.
 */
using UnityEngine;

namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap
{

    //----------------------------------------------------------------------------------------
    public class ChangeRoadTab : IStrategy, Swift.Infra.NFlyweight.IStrategy
    //----------------------------------------------------------------------------------------
    {
        public string Type
        {
            get
            {
                return "WorldMap_ChangeRoadTab";
            }
        }
        public void Execute(string args)
        {
            NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
            if (null == scene.FieldMap || null == scene.FieldMap.Control || null == scene.WorldMap || null == scene.WorldMap.Control)
            {
                return;
            }

            // An unknown world code makes the step do nothing.
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchCode(args);
            if (null == world)
            {
                return;
            }
            
            // The world map closes first, so only the road map remains open after this step.
            WorldMap.Close();
            RoadMap.Open(world.WorldGroup, world);
            RoadMap.ChangeTab(NGameObject.NObject.NField.NControl.FieldMap.ETab.Detail);
            RoadMap.UpdateInfo(NGameObject.NObject.NField.NControl.FieldMap.ETab.Detail, world);
            RoadMap.SetPointNameTag(true);
        }
    }
}
