/*
 * A tutorial step that unloads the channel selector if it is loaded. It then reopens the road map
 * on the player's current world with the Detail tab, the world's info and point name tags. It
 * checks no map controls, and it takes the world from the player's property rather than from args.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NWorldMap
{

    //----------------------------------------------------------------------------------------
    public class ClearTempMap : IStrategy, Swift.Infra.NFlyweight.IStrategy
    //----------------------------------------------------------------------------------------
    {
        public string Type
        {
            get
            {
                return "WorldMap_ClearTempMap";
            }
        }
        public void Execute(string args)
        {
            NGameObject.NObject.Field scene = NGameObject.NObject.Static.Instance.Field;
            if (null != scene.SelectChannel)
            {
                NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.SelectChannel>.Unload(scene.SelectChannel);
                // Clearing the reference marks the selector as gone for CloseChannel and for the
                // OpenChannel wait routine, which both test it for null.
                scene.SelectChannel = null;
            }

            // This is the player's world property, which StartFake replaces with its target world.
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight world = Logic.Static.Entity.User.Property.World.Flyweight;

            RoadMap.Open(world.WorldGroup, world);
            RoadMap.ChangeTab(NGameObject.NObject.NField.NControl.FieldMap.ETab.Detail);
            RoadMap.UpdateInfo(NGameObject.NObject.NField.NControl.FieldMap.ETab.Detail, world);
            RoadMap.SetPointNameTag(true);
        }
    }
}
