/*
 * A tutorial step that highlights one world on the enabled road map. args is a world code, which
 * is resolved to the world and then to its map point. The step switches to the Friend tab and sets
 * the point express sprite by name. It then activates the express icon on the resolved point.
 * ClearFriend later switches back to the Detail tab.
 */
using UnityEngine;

namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap
{

    //----------------------------------------------------------------------------------------
    public class SelectFriend : IStrategy, Swift.Infra.NFlyweight.IStrategy
    //----------------------------------------------------------------------------------------
    {
        public string Type
        {
            get
            {
                return "WorldMap_SelectFriend";
            }
        }
        public void Execute(string args)
        {
            NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
            if (null == scene.FieldMap || null == scene.FieldMap.Control || false == scene.FieldMap.Control.IsEnabled())
            {
                return;
            }

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight friend = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchCode(args);
            if (null == friend)
            {
                return;
            }

            NGameObject.NObject.NField.NControl.NMapSet.NFieldMap.Point point = null;
            // GetPoint leaves point null when the world has no point on the current road map. In
            // that case the step returns before changing the tab.
            RoadMap.GetPoint(friend, out point);
            if (null == point)
            {
                return;
            }

            RoadMap.ChangeTab(NGameObject.NObject.NField.NControl.FieldMap.ETab.Friend);
            // The sprite is set through RoadMap before this point's icon GameObject is switched
            // on.
            RoadMap.SetPointExpress("wm_iconbar_icon06");
            point.PointObject.ExpressIcon.gameObject.SetActive(true);
        }
    }
}
