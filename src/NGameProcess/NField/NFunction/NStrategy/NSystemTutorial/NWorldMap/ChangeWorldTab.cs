/*
 * A tutorial step that goes the other way from ChangeRoadTab, from the road map to the world map.
 * args is a world code. The road map is closed, and the world map opens on the world's group set
 * with the Detail tab selected. The map marks the location of the world's group and shows point
 * name tags. The font is then applied to the world map control. Both map controls must already be
 * loaded, or the step returns.
 */
using UnityEngine;

namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap
{

    //----------------------------------------------------------------------------------------
    public class ChangeWorldTab : IStrategy, Swift.Infra.NFlyweight.IStrategy
    //----------------------------------------------------------------------------------------
    {
        public string Type
        {
            get
            {
                return "WorldMap_ChangeWorldTab";
            }
        }
        public void Execute(string args)
        {
            NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
            if (null == scene.FieldMap || null == scene.FieldMap.Control || null == scene.WorldMap || null == scene.WorldMap.Control)
            {
                return;
            }

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchCode(args);
            if (null == world)
            {
                return;
            }

            RoadMap.Close();
            // The world map is opened at the group-set level, two steps up from the world, through
            // world.WorldGroup.WorldGroupSet.
            WorldMap.Open(world.WorldGroup.WorldGroupSet);
            WorldMap.ChangeTab(NGameObject.NObject.NField.NControl.WorldMap.ETab.Detail);
            WorldMap.UpdateLocation(world.WorldGroup);
            WorldMap.SetPointNameTag(true);
            // The font is applied after the map has been opened and updated.
            NGameProcess.NField.NHandler.NControl.Common.SetFont(scene.WorldMap.Control);
        }
    }
}
