using NGameObject.NObject;
using NGameObject.NObject.NField.NControl.NMapSet.NFieldMap;

namespace NGameProcess.NField.NFunction.NRoadMap
{
    /// <summary>
    /// Star force field tab: marks the regions connected to a star force field.
    /// </summary>
    public class StarForceField : IStrategy
    {
        public void TouchTab()
        {
            RoadMap.SetPointExpress(NGameObject.NControl.FieldMap.STARFORCE_FIELD_ICON);

            Field field = Static.Instance.Field;
            foreach (System.Collections.Generic.KeyValuePair<Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight, Point> item in field.FieldMap.PointTree)
            {
                if (item.Key.StarForce.IsConnectStarForce)
                    item.Value.PointObject.ExpressIcon.gameObject.SetActive(true);
            }
        }

        public void TouchPoint(Point point)
        {
            // The star force portals of the region are listed by RoadMap.RefreshAgentList, which
            // runs right after this for every tab.
        }
    }
}
