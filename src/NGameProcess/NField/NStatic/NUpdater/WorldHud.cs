/*
 * Refreshes portal animations on the world HUD after a warp state change. While the world
 * property's ChangeWarpState is set, each warp goal place with an entry in WarpTree plays an
 * animation chosen from its warp type and open state. The flag is cleared only once the property's
 * world code matches the field's world code.
 */
using System;

namespace NGameProcess.NField.NStatic.NUpdater
{
    internal static class WorldHud
    {
        public static void Update()
        {
            NGameObject.NObject.NField.World world = NGameObject.NObject.Static.Instance.Field.World;

            // Nothing runs until the field world, its name and the main interface control all
            // exist.
            if (world.Flyweight == null) return;
            if (world.Flyweight.WorldName == null) return;


            if (NGameObject.NObject.Static.Instance.Field.MainInterface == null) return;
            if(NGameObject.NObject.Static.Instance.Field.MainInterface.Control == null) return;


            Logic.NFeature.NProperty.World worldProperty = Logic.Static.Entity.User.Property.World;

            if(worldProperty.ChangeWarpState == true)
            {
                foreach (NGameObject.NObject.NField.NHud.WarpGoalPlace warpGoalPlace in NGameObject.NObject.Static.Instance.Field.World.listWarpGoalPlace)
                {
                    bool isOpen = false;
                    bool bRet = worldProperty.WarpTree.TryGetValue((int)warpGoalPlace.Flyweight.Index.Value, out isOpen);
                    if(bRet)
                    {
                        ClientLogic.Table.NFlyweight.NWorld.Warp.Flyweight warpFlyweight = warpGoalPlace.Flyweight.pair as ClientLogic.Table.NFlyweight.NWorld.Warp.Flyweight;

                        // Warp types other than Portal and Portal_Red play an animation named
                        // after their own type. Both portal types play Portal when open and
                        // Portal_Red when closed, so a red portal that WarpTree marks open shows
                        // as Portal.
                        if (warpFlyweight.Type != ClientLogic.Table.NFlyweight.NWorld.Warp.EType.Portal &&
                             warpFlyweight.Type != ClientLogic.Table.NFlyweight.NWorld.Warp.EType.Portal_Red)
                        {
                            warpGoalPlace.PortalObject.PlayAnim(warpFlyweight.Type.ToString());
                        }
                        else
                        {
                            if (isOpen == true)
                            {
                                warpGoalPlace.PortalObject.PlayAnim(ClientLogic.Table.NFlyweight.NWorld.Warp.EType.Portal.ToString());
                            }
                            else
                            {
                                warpGoalPlace.PortalObject.PlayAnim(ClientLogic.Table.NFlyweight.NWorld.Warp.EType.Portal_Red.ToString());
                            }
                        }                       
                    }                   
                }

                // While the codes differ, the flag stays set and the animations are replayed on
                // every frame.
                if(worldProperty.Flyweight.Code == NGameObject.NObject.Static.Instance.Field.World.Flyweight.Code)
                {
                    worldProperty.ChangeWarpState = false;
                }
            }
        }
    }
}
