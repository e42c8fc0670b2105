/*
 * Opens the road map on release unless the player is navigating between worlds or the current
 * world has neither a world group nor any StarForce entries.
 */
namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceControlSet
{
    public class Map : NBase.NObject.IHandler
    {
        public void OnDown()
        {

        }

        public void OnLongDown()
        {

        }

        public void OnHover()
        {

        }

        public void OnUp()
        {
            if (Logic.Static.Entity.User.Property.Control.NavigateWorld == true)
            {
                NFunction.NUI.SystemMessage.Notify("WorldMap_NabigateWorld");
                return;
            }

            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight worldFly = Logic.Static.Entity.User.Property.World.Flyweight;
            // A world qualifies when it has a WorldGroup or at least one StarForce entry.
            if (worldFly.WorldGroup == null && worldFly.StarForce.Count <= 0)
            {
                NFunction.NUI.SystemMessage.Notify("WorldMap_InexactlyRegion");
                return;
            }

            // A Tapjoy placement request for the RoadMap UI is sent only when LoadUI reports
            // success.
            bool isSuccess = NGameProcess.NField.NFunction.RoadMap.LoadUI();
            if(isSuccess == true)
            {
                global::NHandler.Main.Instance.TapjoyListener.RequestUIPlacement(NGameObject.NTapjoy.TapjoyListener.UIPlacementType.RoadMap);
            }
        }
    }
}
